/*
 * One half of a fruit: Awake records its local start position, f_CheckFruit makes FixedUpdate
 * slide it along its own forward axis, and f_SetStartPos stops it and snaps it back.
 */
using UnityEngine;

public class FruitPart : MonoBehaviour 
{
	private bool m_isCut;
	private Vector3 m_startPos;
	private Transform m_trans;
	//==============================
	void Awake()
	{
		m_trans = GetComponent<Transform>();
		m_startPos = m_trans.localPosition;
	}
	//==============================
	void FixedUpdate() 
	{
		if(m_isCut)
		{
			// The half moves 0.55 units per second.
			m_trans.localPosition += m_trans.forward*Time.deltaTime*0.55f;
		}
	}
	//==============================
	//Включить режим
	public void f_CheckFruit()
	{
		m_isCut = true;
	}
	//==============================
	//Обнулить фрукт
	public void f_SetStartPos()
	{
		m_isCut = false;
		m_trans.localPosition = m_startPos;			
	}
	//==============================

}
