/*
 * Drives a single tutorial fruit. Start gives it a random orientation and spin axis, and once
 * f_Start is called, Update spins it. f_HoverTouchInFruit cuts it once: the halves get gravity and
 * a push, the splash sound plays, and particles and a wall splat spawn. Unlike pooled fruit, it is
 * destroyed rather than reused.
 */
using UnityEngine;

public class FruitTutorial : MonoBehaviour 
{
	public GameObject m_sideLeft;
	public GameObject m_sideRight;
	//Particles
	public GameObject squishDust;
	public GameObject squishSplash;
	public GameObject wallSplatPrefab;
	public float wallSplatSize = 1.0f;
	public Color wallSplatColor;
	public GameObject wallSplatFluidPrefab;
	public float wallSplatFluidMaxRadius = 0.010f;

	/// <summary>
	/// Starts false, and Update counts m_timeLife down whenever it is false, so without a call to
	/// f_Start within 1.8 s the object is destroyed. After a cut the countdown resumes from what is
	/// left: if f_Start came at 0.5 s, 1.3 s remain.
	/// </summary>
	private bool m_rotAuto;
	private Transform m_trans;
	private Vector3 m_rotVec;
	public int m_levelFruitForSound = 1;
	
	private Control_Frukt m_contrFruit;
	private Control_Audio m_controlAudio;
	//======================================
	private float m_timeLife = 1.8f;
	//======================================
	void Awake()
	{
		m_contrFruit = (GameObject.FindGameObjectWithTag("controls")).GetComponent<Control_Frukt>();
		m_controlAudio = (GameObject.FindGameObjectWithTag("controlAudio")).GetComponent<Control_Audio>();
		m_trans = GetComponent<Transform> ();
	}

	void Start()
	{
		m_trans.Rotate (new Vector3 (Random.Range (1, 360), Random.Range (1, 360), Random.Range (1, 360)));		
		m_rotVec = new Vector3 (Random.Range (-100, 100), Random.Range (-100, 100), Random.Range (-100, 100));
	}

	void Update () 
	{
		if (m_rotAuto) {
			// Spins at 0.8 times the frame time, slower than FruitData's factor of 2.
			m_trans.RotateAround (m_rotVec, Time.deltaTime * 0.8f);					
		}else{
			m_timeLife -= Time.deltaTime;
			if(m_timeLife < 0)
			{
				Destroy(gameObject);
			}		
		}
	}

	public void f_Start()
	{
		m_rotAuto = true;		
	}

	//вызывается при нажатии на фрукт
	public int f_HoverTouchInFruit(){
		if (m_rotAuto) {
		// Cleared first, so a second touch returns 0 and Update resumes the lifetime countdown.
		m_rotAuto = false;
		m_controlAudio.f_playSplashFruit(m_contrFruit.f_GetAudioResourse_Splash(m_levelFruitForSound));
		SectionFruit ();
		CreateEffectSectionFruit ();
		return(m_levelFruitForSound);
		}
		return(0);
	}

	//Разделить фрукт на две части
	private void SectionFruit(){
		// The halves start falling and get a push of 3 along their own forward axes.
		m_sideLeft.GetComponent<Rigidbody>().useGravity = true;
		m_sideRight.GetComponent<Rigidbody>().useGravity = true;
		m_sideLeft.GetComponent<Rigidbody>().AddForce(m_sideLeft.transform.forward * 3f);
		m_sideRight.GetComponent<Rigidbody>().AddForce(m_sideRight.transform.forward * 3f);
	}

	//Эфект при разделении
	private void CreateEffectSectionFruit()
	{
		//create effect...
		Instantiate(squishDust, new Vector3(transform.position.x, transform.position.y, transform.position.z + 2f) , Quaternion.identity);
		// Dust spawns 2 units deeper in z and the splash 2 units nearer.
		Instantiate(squishSplash, new Vector3(transform.position.x, transform.position.y, transform.position.z - 2f) , Quaternion.identity);
		CreateSplat(false);
	}

	private void CreateSplat(bool large)
	{
		//create background splats...
		GameObject splat = Instantiate(wallSplatPrefab, transform.position + new Vector3(0f,0f,1f), Quaternion.identity) as GameObject;
		splat.transform.Rotate(0, 0, Random.Range(0f,359f));
		splat.GetComponent<Renderer>().material.SetColor("_TintColor", wallSplatColor);
		splat.transform.localScale *= wallSplatSize;
	}
	
	private void CreateFluid(int number)
	{
		//create fluid...
		Vector3 newPos;
		bool big = false;
		// Number 0 yields a big fluid at a randomized offset, and any other number yields one at a
		// fixed offset.
		if(number == 0)
		{
			newPos = transform.position + 
				new Vector3(Random.Range(wallSplatFluidMaxRadius,-wallSplatFluidMaxRadius), Random.Range(wallSplatFluidMaxRadius,-0.01f), transform.position.z + 0.5f);
			big = true;
		}else{
			newPos = transform.position + new Vector3(0,0.03f, 0.8f);
		}
		GameObject fluid = Instantiate(wallSplatFluidPrefab, 
		                               newPos, Quaternion.identity) as GameObject;
		SplatFluid fluidScript = fluid.GetComponent("SplatFluid") as SplatFluid;
		fluidScript.center = transform.position + new Vector3(0, 0, 0.8f);
		fluidScript.big = big;
		fluidScript.size = wallSplatSize;
		fluid.GetComponent<Renderer>().material.SetColor("_TintColor", wallSplatColor);
	}

}
