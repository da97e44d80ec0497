/*
 * Runs the tutorial screen's practice fruit. Start gathers the eight fruit prefabs set in the
 * inspector into a list, and f_ShowFruit replaces any current trio with three random picks placed
 * left, centre and right. f_HideFruit removes them. While the trio is shown, Update casts a ray
 * from each moving touch and tells any object tagged fruit that was hit that a finger passed over
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Control_Tutorial : MonoBehaviour {
	public GameObject m_apple;
	public GameObject m_Ananas;
	public GameObject m_banan;
	public GameObject m_cocos;
	public GameObject m_orange;
	public GameObject m_strawberries;
	public GameObject m_millon;
	public GameObject m_limon;
	private GameObject m_objFruit1;
	private GameObject m_objFruit2;
	private GameObject m_objFruit3;
	private List<GameObject> ml_fruits = new List<GameObject>();
	private Dictionary<int,GameObject> md_fruitsAction = new Dictionary<int, GameObject>();
	private int m_index =1;
	private float m_Z = -8f;
	private bool m_isActionTutorial;
	private Vector3 m_posForWaitPull;
	
	void Start () {
		ml_fruits.Add(m_apple);
		ml_fruits.Add(m_Ananas);
		ml_fruits.Add(m_banan);
		ml_fruits.Add(m_cocos);
		ml_fruits.Add(m_orange);
		ml_fruits.Add(m_strawberries);
		ml_fruits.Add(m_millon);
		ml_fruits.Add(m_limon);
	}
	
	public void f_ShowFruit(){
		// Hiding first means a refresh replaces the trio instead of leaving old copies behind.
		f_HideFruit();
		CreateFruit(1);
		CreateFruit(2);
		CreateFruit(3);
		m_isActionTutorial = true;
	}

	public void f_HideFruit(){
		m_isActionTutorial = false;
		Destroy(m_objFruit1);
		Destroy(m_objFruit2);
		Destroy(m_objFruit3);
	}

	private void CreateFruit(int _numberFruit){
		if (_numberFruit == 1) {
			// Random.Range with int bounds excludes the upper one, so the index runs from 0 to 7,
			// and the same fruit can appear in more than one slot.
			m_objFruit1 = Instantiate(ml_fruits[UnityEngine.Random.Range(0, ml_fruits.Count)], new Vector3(-0.5f, 0.2f, -8f), Quaternion.identity) as GameObject;
			m_objFruit1.GetComponent<FruitTutorial>().f_Start();
		}else if(_numberFruit == 2){
			m_objFruit2 = Instantiate(ml_fruits[UnityEngine.Random.Range(0, ml_fruits.Count)], new Vector3(0f, -0.2f, -8f), Quaternion.identity) as GameObject;
			m_objFruit2.GetComponent<FruitTutorial>().f_Start();
		}else if(_numberFruit == 3){
			m_objFruit3 = Instantiate(ml_fruits[UnityEngine.Random.Range(0, ml_fruits.Count)], new Vector3(0.5f, 0.2f, -8f), Quaternion.identity) as GameObject;
			m_objFruit3.GetComponent<FruitTutorial>().f_Start();
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_isActionTutorial) {
			if (Input.touches.Length > 0) {
				for (int i = 0; i < Input.touchCount; i++) {
					// Only touches in the Moved phase count, so a tap without a swipe never
					// reaches a fruit; each ray is limited to 25 units.
					if (Input.GetTouch (i).phase == TouchPhase.Moved) {
						Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
						RaycastHit hitInfo;
						if (Physics.Raycast (ray, out hitInfo, 25)) {
							if (hitInfo.collider.gameObject.tag == "fruit") {
								hitInfo.collider.GetComponent<FruitTutorial>().f_HoverTouchInFruit();
							}
						}
					}
				}
			}
		}
	}
}
