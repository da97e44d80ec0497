/*
 * Shows the player's counts of three stored buffs on text labels and changes them.
 * f_CheckStatusMyMagic passes a key and a change to db_fun.f_Set_KeyValue and writes the returned
 * value to the matching label. Start refreshes all three with a change of 0.
 */
using UnityEngine;

public class Control_MyMagic : MonoBehaviour {

    #region Инициализация свойств

    public TextMesh m_textbax;

    public TextMesh m_textTime;

    public TextMesh m_textLife;
    public TextMesh m_textLifeBoy;

    private db_fun m_dbFun;

    #endregion

    #region Инициализация методов

    /// <summary>
    /// Runs before Start, so m_dbFun is ready for the refresh calls there.
    /// </summary>
    void Awake()
    {
        //получаем ссылку бд
        m_dbFun = GetComponent<db_fun>();

    }

    void Start()
	{

        //Проверяем на наличие каждого Бафа
        f_CheckStatusMyMagic(m_dbFun.m_keys.k_bax, 0);
        f_CheckStatusMyMagic(m_dbFun.m_keys.k_time, 0);
        f_CheckStatusMyMagic(m_dbFun.m_keys.k_life, 0);
		
	}

    //Баффы 
    public void f_CheckStatusMyMagic(string _key, int number)
    {
        #region закачка/бах
        
        // Keys are compared as strings; a key matching none of the three changes nothing and
        // updates no label.
        if(_key == m_dbFun.m_keys.k_bax)
        {
            //записываем остаток
            m_textbax.text = (m_dbFun.f_Set_KeyValue(_key, number)).ToString();
        }
        #endregion

        #region время
        else if (_key == m_dbFun.m_keys.k_time)
        {
            //записываем остаток
            m_textTime.text = (m_dbFun.f_Set_KeyValue(_key, number)).ToString();
        }
        #endregion

        #region жизнь
        else if (_key == m_dbFun.m_keys.k_life)
        {
            //записываем остаток
            m_textLife.text = (m_dbFun.f_Set_KeyValue(_key, number)).ToString();
            // The life count appears on two labels, so the second copies the first.
            m_textLifeBoy.text = m_textLife.text;
        }
        #endregion
    }
    #endregion
}
