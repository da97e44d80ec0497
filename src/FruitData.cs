/*
 * Drives a pooled, throwable fruit. f_StartForse resets both FruitPart halves, gives the fruit a
 * random spin and start point, pushes the rigidbody upward and arms a countdown. While the fruit
 * is uncut, Update spins it. When the countdown runs out, Update parks the fruit below view,
 * sleeps the body and hands its id back through Control_Frukt.f_HideFruit. f_HoverTouchInFruit
 * cuts the fruit once per launch: it stops the spin, plays the splash, adds to the total, sets
 * both halves sliding, and spawns particles and a wall splat. m_rotAuto marks uncut and m_isPull
 * marks in flight.
 */
using UnityEngine;

public class FruitData : MonoBehaviour {
	public FruitPart m_sideLeft;
	public FruitPart m_sideRight;
	
	public Color m_colorTotal;
	public int m_levelFruitForSound = 1;
	//Particles
	public GameObject squishDust;
	public GameObject squishSplash;
	public GameObject wallSplatPrefab;
	public float wallSplatSize = 1.0f;
	public Color wallSplatColor;
	public GameObject wallSplatFluidPrefab;
	public float wallSplatFluidMaxRadius = 0.010f;

	/// <summary>
	/// Re-armed at every launch and cleared by the first cut, so later touches in the same flight
	/// return 0.
	/// </summary>
	private bool m_rotAuto = true;
	private Transform m_trans;
	private Vector3 m_rotVec;
	private float m_destructTime = 2.3f;
	private Control_Frukt m_contrFruit;
	private Control_Audio m_controlAudio;

	public int s_id { get{return m_id;} set{ m_id = value;}}
	private float m_time;
	private int m_id; 
	private bool m_isPull;

	void Awake(){
		// Needs objects tagged controls and controlAudio in the scene.
		m_contrFruit = (GameObject.FindGameObjectWithTag("controls")).GetComponent<Control_Frukt>();
		m_controlAudio = (GameObject.FindGameObjectWithTag("controlAudio")).GetComponent<Control_Audio>();
		m_trans = GetComponent<Transform> ();
	}

	void Start () {
		// Stays asleep until a launch, so a parked fruit does not fall.
		GetComponent<Rigidbody>().Sleep();
	}

	//Запуск фрукта
	public int f_StartForse(){
		// Halves are reset first, so a fruit cut in its last flight comes back whole.
		m_sideLeft.f_SetStartPos();
		m_sideRight.f_SetStartPos();
		m_rotVec = new Vector3 (Random.Range (-100, 100), Random.Range (-100, 100), Random.Range (-100, 100));
		m_trans.Rotate (new Vector3 (Random.Range (1, 360), Random.Range (1, 360), Random.Range (1, 360)));
		// Launch point: x in [-0.7, 0.7], y -1, z -6.
		m_trans.position = new Vector3(Random.Range (-0.7f, 0.7f), -1f, -6f);
		GetComponent<Rigidbody>().AddForce (Random.Range(-1.8f, 1.8f), Random.Range(6.7f, 9.7f), 0);
		m_rotAuto = true;
		m_time = m_destructTime;
		m_isPull = true;
		return(s_id);

	}

	void Update () {
		if (m_isPull) {
			if(m_rotAuto)
			transform.RotateAround (m_rotVec, Time.deltaTime * 2f);	
			m_time -= Time.deltaTime;
			// With m_destructTime 2.3, the fruit returns 2.3 s after launch, whether it was cut or
			// not.
			if (m_time < 0f) {
				m_sideLeft.f_SetStartPos ();
				m_sideRight.f_SetStartPos ();
				m_trans.position = new Vector3(0f, -3f, -6f);
				GetComponent<Rigidbody>().Sleep();
				m_contrFruit.f_HideFruit (s_id);
				m_isPull = false;
			}
		}
	}

	//вызывается при нажатии на фрукт
	public int f_HoverTouchInFruit(bool _isShake){
		if (m_rotAuto) {
			if(_isShake)
				m_contrFruit.f_ShakeCamera(m_levelFruitForSound);
			m_rotAuto = false;
			m_controlAudio.f_playSplashFruit(m_contrFruit.f_GetAudioResourse_Splash(m_levelFruitForSound));
			m_contrFruit.f_addTotal (1, m_colorTotal);
			m_sideLeft.f_CheckFruit();
			m_sideRight.f_CheckFruit();
			CreateEffectSectionFruit();
			// The sound level doubles as the cut's result, and 0 means the fruit was already cut.
			return(m_levelFruitForSound);
		}
		return(0);
	}

	//Эфект при разделении
	private void CreateEffectSectionFruit()
	{
		//create effect...
		Instantiate(squishDust, new Vector3(transform.position.x, transform.position.y, transform.position.z + 2f), Quaternion.identity);
		// Dust spawns 2 units deeper in z and the splash 2 units nearer.
		Instantiate(squishSplash, new Vector3(transform.position.x, transform.position.y, transform.position.z - 2f), Quaternion.identity);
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
