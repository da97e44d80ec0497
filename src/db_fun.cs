using UnityEngine;

/// <summary>
/// Saved state of the player in PlayerPrefs under MyKeys' names: record, gold, power-up charges,
/// music and sound switches, swords and skins (-1 locked, 0 owned, 1 selected).
/// </summary>
public class db_fun : MonoBehaviour {
	public MyKeys m_keys;
	private Control_Audio m_controlAudio;

	void Awake(){
		m_keys = GetComponent<MyKeys>();
	}

	//Рекорд
	public int f_Get_Total(){
		return(PlayerPrefs.GetInt(m_keys.k_total, 0));
	}
	//Сохраняем только лучший результат и возвращаем его, иначе 0
	public int f_Set_Total(int _total){
		if (_total > f_Get_Total()) {
			PlayerPrefs.SetInt(m_keys.k_total, _total);
			return(_total);
		}
		return(0);
	}

	//Золотые яблоки
	public int f_Get_Money(){
		return(PlayerPrefs.GetInt(m_keys.k_money, 0));
	}
	//Прибавляем сумму (покупка - отрицательная) и возвращаем новый баланс
	public int f_Set_Money(int _money){
		int _balance = f_Get_Money() + _money;
		PlayerPrefs.SetInt(m_keys.k_money, _balance);
		return(_balance);
	}

	//Заряды бафов: bax, time, life
	public int f_Get_KeyValue(string _key){
		return(PlayerPrefs.GetInt(_key, 0));
	}
	//Прибавляем заряды и возвращаем остаток; 0 только читает
	public int f_Set_KeyValue(string _key, int _value){
		int _count = f_Get_KeyValue(_key) + _value;
		PlayerPrefs.SetInt(_key, _count);
		return(_count);
	}

	//Музыка и звук включены, пока не сохранено выключение
	public bool f_Get_MusicOrSound(string _key){
		bool _status = PlayerPrefs.GetInt(_key, 1) == 1;
		SetStatusAudio(_key, _status);
		return(_status);
	}
	//Переключаем и сохраняем
	public bool f_SetClick_MusicOrSound(string _key){
		bool _status = PlayerPrefs.GetInt(_key, 1) != 1;
		PlayerPrefs.SetInt(_key, _status ? 1 : 0);
		SetStatusAudio(_key, _status);
		return(_status);
	}

	//Источники Control_Audio следуют настройке
	private void SetStatusAudio(string _key, bool _status){
		// Found by tag on first use, so Awake order between the scene objects does not matter.
		if (m_controlAudio == null) {
			m_controlAudio = GameObject.FindGameObjectWithTag("controlAudio").GetComponent<Control_Audio>();
		}
		if (_key == m_keys.k_music) {
			m_controlAudio.f_SetStatusMusic(_status);
		} else if (_key == m_keys.k_sound) {
			m_controlAudio.f_SetStatusSound(_status);
		}
	}

	//Статус меча или скина: -1 закрыт, 0 куплен, 1 выбран
	public int f_CheckSkin(string _key){
		// Nothing saved yet: the first sword and the first skin are owned and selected.
		int _default = (_key == m_keys.k_sword1 || _key == m_keys.k_skin1) ? 1 : -1;
		return(PlayerPrefs.GetInt(_key, _default));
	}
	public void f_BuySkin(string _key){
		PlayerPrefs.SetInt(_key, 0);
	}
	public void f_SetSelectSkin(string _key, int _status){
		PlayerPrefs.SetInt(_key, _status);
	}

	//Ключ выбранного меча
	public string f_GetActionSword(){
		return(GetSelected(new string[]{m_keys.k_sword1, m_keys.k_sword2, m_keys.k_sword3, m_keys.k_sword4, m_keys.k_sword5, m_keys.k_sword6}));
	}
	//Ключ выбранного скина
	public string f_GetActionSkinForBoy(){
		return(GetSelected(new string[]{m_keys.k_skin1, m_keys.k_skin2, m_keys.k_skin3}));
	}
	//Первый ключ со статусом 1; если ни один не выбран - первый
	private string GetSelected(string[] _keys){
		foreach (string k in _keys) {
			if (f_CheckSkin(k) == 1) {
				return(k);
			}
		}
		return(_keys[0]);
	}

	//Флаг AdMob
	public void f_Set_IsAdMob(int _isAdMob){
		PlayerPrefs.SetInt(m_keys.k_isAdMob, _isAdMob);
	}
}
