/*
 * Drives the two player blades from touch input. f_ActionSword_yes spawns two copies of the sword
 * prefab chosen by key, enables their Blade components and activates this object. f_ActionSword_no
 * disables and destroys them and deactivates it again. Unity sends Update only to active objects,
 * so touches are handled only between those calls. Update hands touches from fingers 0 and 1 to
 * DataTouch, which moves the blade, toggles its trail and raycasts to report fruit and bomb hits.
 */
using UnityEngine;

public class Control_Swords : MonoBehaviour
{
	#region Инициализация свойств
    public GameObject _swordDefault;
    public GameObject _swordJadiBlue;
    public GameObject _swordJadiGreen;
    public GameObject _swordJadiRed;
    public GameObject _swordFire;
    public GameObject _swordBlackWidow;

    /// <summary>
    /// Set by f_ActionSword_yes and used by Update and f_ActionSword_no, so they hold live blades
    /// only between those calls.
    /// </summary>
    private GameObject _swordSelected1;
    private Blade m_bladeSelected1;
    private GameObject _swordSelected2;
    private Blade m_bladeSelected2;

    /// <summary>
    /// Its key strings are compared with the value passed to f_ActionSword_yes to pick the prefab.
    /// </summary>
    public MyKeys m_myKeys;//ключи статусов мечей
    /// <summary>
    /// Reused for each raycast in DataTouch.
    /// </summary>
    Ray ray1;
    RaycastHit hit1;
    private bool m_isAction;

    #endregion

    #region Инициализация методов
    void Start()
    {
        // Starts inactive so no touch is processed before a round begins.
        IsUpdate(false);
    }

    //статус управления
    private void IsUpdate(bool _flag)
    {
        // Deactivating the GameObject stops Update, but its public methods can still be called,
        // which is how f_ActionSword_yes turns it back on.
        gameObject.SetActive(_flag);

    }

    //проверка на наличие касаний.
    void Update()
    {
        if (Input.touches.Length > 0)
        {
            // Finger 0 moves the first blade and finger 1 the second; a finger keeps its id while
            // the other lifts, so each blade stays with its finger.
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Touches with any other finger id are ignored, so a third finger moves nothing.
                if (Input.GetTouch(i).fingerId == 0)
                {
                    DataTouch(m_bladeSelected1, Input.GetTouch(i));

                }
                else if (Input.GetTouch(i).fingerId == 1)
                {
                    DataTouch(m_bladeSelected2, Input.GetTouch(i));

                }
            }
        }
    }

    //Метод перемещения и вычисления колизии ножа с преобразованием позиции касания в 3д.
    private void DataTouch(Blade _blade, Touch _touch)
    {
        #region Перемещения ножа по мишени. (по позиции касания)
        // A depth of 5 places the point 5 units in front of the camera, and the blade then follows
        // its x and y.
        Vector3 newPos = Camera.main.ScreenToWorldPoint(new Vector3(_touch.position.x, _touch.position.y, 5));

        _blade.f_MouseMove(newPos.x, newPos.y);
        #endregion

        #region Визуализация и расширение/преобразование свойств ножа новыми эфектами трейла
        // The trail shows from touch-down to lift-off; stationary and cancelled phases leave it as
        // it is.
        if (_touch.phase == TouchPhase.Began)
        {
            _blade.f_DisplayMouseMove(true);

        }
        else
            if (_touch.phase == TouchPhase.Ended)
            {
                _blade.f_DisplayMouseMove(false);

            }


        #endregion

        #region Коллизия Меча(отбрасывание на луче) и поиск перехватчик ([фрукт/бомба]) по колизии
        // Hits are checked only while the finger moves, with a ray limited to 25 units; on a hit
        // the blade snaps to the hit point's x and y.
        if (_touch.phase == TouchPhase.Moved)
        {
            ray1 = Camera.main.ScreenPointToRay(_touch.position);
            if (Physics.Raycast(ray1, out hit1, 25))
                {
                    _blade.f_MouseMove(hit1.point.x, hit1.point.y);

                    // A fruit hit passes f_HoverTouchInFruit(true)'s result to the blade's attack
                    // effect, a bomb hit calls f_HoverTouchInBomb, and other tags are ignored.
                    if (hit1.collider.gameObject.tag == "fruit")
                    {
                        _blade.f_AttackEffect(hit1.collider.GetComponent<FruitData>().f_HoverTouchInFruit(true));
                    }
                    else
                    {
                
                        if (hit1.collider.gameObject.tag == "bomb")
		            	    {
						        hit1.collider.GetComponent<BombData>().f_HoverTouchInBomb();
		            	    }
                    }
                
                }
        }
        #endregion

    }

    //активация и деактивация меча по действию.
    public void f_ActionSword_yes(string _key)
    {
        // Both blades use the same prefab and spawn at this object's x and y at depth -15.
        if (_key == m_myKeys.k_sword1)
        {
            _swordSelected1 = Instantiate(_swordDefault, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
            _swordSelected2 = Instantiate(_swordDefault, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
        }
        else
            if (_key == m_myKeys.k_sword2)
            {
                _swordSelected1 = Instantiate(_swordJadiBlue, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                _swordSelected2 = Instantiate(_swordJadiBlue, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
            }
            else
                if (_key == m_myKeys.k_sword3)
                {
                    _swordSelected1 = Instantiate(_swordJadiGreen, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                    _swordSelected2 = Instantiate(_swordJadiGreen, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                }
                else
                    if (_key == m_myKeys.k_sword4)
                    {
                        _swordSelected1 = Instantiate(_swordJadiRed, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                        _swordSelected2 = Instantiate(_swordJadiRed, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                    }
                    else
                        if (_key == m_myKeys.k_sword5)
                        {
                            _swordSelected1 = Instantiate(_swordFire, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                            _swordSelected2 = Instantiate(_swordFire, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                        }
                        else
                            if (_key == m_myKeys.k_sword6)
                            {
                                _swordSelected1 = Instantiate(_swordBlackWidow, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                                _swordSelected2 = Instantiate(_swordBlackWidow, new Vector3(this.transform.position.x, this.transform.position.y, -15), Quaternion.identity) as GameObject;
                            }

        // The Blade components are cached for Update and f_ActionSword_no.
        m_bladeSelected1 = _swordSelected1.GetComponent<Blade>();
        m_bladeSelected1.f_Action_yes();

        m_bladeSelected2 = _swordSelected2.GetComponent<Blade>();
        m_bladeSelected2.f_Action_yes();

        // Activating last means Update first runs with both blades ready.
        IsUpdate(true);
    }
    public void f_ActionSword_no()
    {
        // Must follow f_ActionSword_yes, since it uses the blades created there; each blade is
        // stopped before its object is destroyed.
        m_bladeSelected1.f_Action_no();
        Destroy(_swordSelected1);

        m_bladeSelected2.f_Action_no();
        Destroy(_swordSelected2);

        IsUpdate(false);
    }
	#endregion
}
