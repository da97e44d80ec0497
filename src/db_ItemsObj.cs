using UnityEngine;

/// <summary>
/// Shop entry for a blade; m_keyID links it to the player's saved state in db_fun.
/// </summary>
[System.Serializable]
public class DataSwords
{	
	public string 		m_name;             // Название меча
	public string 		m_description;      // Описание меча
	public int 			m_price; 			//стоимость скина
	public string 		m_keyID; 			// ключ id
	/// <summary>
	/// The three icons correspond to saved status -1 locked, 0 owned and 1 selected.
	/// </summary>
	public string 		m_iconClose; 		// иконка если закрыт с prefs -1
	public string 		m_iconOpen; 		// иконка если не выбран с prefs 0
	public string 		m_iconSelected; 	// иконка если id выбран с prefs 1
	public GameObject 	BladeSwords;       //В какой плоскости линия нарезки(побочный эфект который должен относиться к мечу)
	
	//звуки
	public AudioClip    m_idle; 
	public AudioClip   	m_slow; 
	public AudioClip   	m_normal;
	public AudioClip   	m_fast;   
}

[System.Serializable]
public class DataSkin
{	
	public string 		m_name;             // Название меча
	public string 		m_description;      // Описание меча
	public int 			m_price; 			//стоимость скина
	public string 		m_keyID; 			// ключ id
	public string 		m_iconClose; 		// иконка если закрыт с prefs -1
	public string 		m_iconOpen; 		// иконка если не выбран с prefs 0
	public string 		m_iconSelected; 	// иконка если id выбран с prefs 1
	public string 		m_iconBig;			// основная иконка нужна для игрового процесса
}

/// <summary>
/// Looks up shop data by key and keeps the saved status and shown icon in step.
/// </summary>
public class ItemsObj : MonoBehaviour 
{
	public tk2dSprite 			bgSkinForBoy1;
	public tk2dSprite 			bgSkinForBoy2;
	public tk2dSprite 			bgSkinForBoy3;
	
	public System.Collections.Generic.List < DataSwords > 	m_dataSwords; //Передача информации о системе клавишей магазина "магия"
	public System.Collections.Generic.List < DataSkin > 	m_dataSkin; 	//Передача информации о системе клавишей магазина маленький герой
	
	private 					db_fun m_dbFun;

	//===============================================
	void Awake()
	{
		m_dbFun = (GameObject.FindGameObjectWithTag("controls")).GetComponent<db_fun>();
	}
	//===============================================
	//Получить иконку для игрового тапа для героя
	public string f_GetBackGraundForGame(){
		//Определить выбранный скин
		string _selSkin = m_dbFun.f_GetActionSkinForBoy();
		//Определить какую иконку отдать
		foreach (DataSkin d in m_dataSkin) {
			if (d.m_keyID == _selSkin) {
				return d.m_iconBig;
			}
		}
		return(string.Empty);
	}
	//================================================
	//вывод цены на сборки одежды
	public int f_GetPriceSkina(string _key)
	{
		foreach (DataSkin d in m_dataSkin) {
			// The first matching key wins, so keys must be unique; an unknown key gives price 0.
			if (d.m_keyID == _key) {
				return(d.m_price);
			}
		}
		return(0);
	}
	//================================================
	//Синхронизация статусов одежды относительно базы данных для игрока
	public string f_SetStatusSlotSkin(string _key, bool _flag){
		// Refresh path: reads the saved status and turns it into an icon without selecting
		// anything.
		if (!_flag) {
			int _status = m_dbFun.f_CheckSkin (_key);
			foreach (DataSkin d in m_dataSkin) {
				if (d.m_keyID == _key) {
					if(_status==-1){
						return(d.m_iconClose);
					}else if(_status == 0){
						return(d.m_iconOpen);
					}else{
						m_dbFun.f_SetSelectSkin(_key,0);
						return(d.m_iconOpen);
					}
				}
			}
		}
		else {
			// Select path: saves status 1 for the key and shows the selected icon; it does not
			// check that the item is owned.
			foreach (DataSkin d in m_dataSkin) {
				if (d.m_keyID == _key) {
					m_dbFun.f_SetSelectSkin(_key,1);
					SetSkinBgForBoy(_key);
					return(d.m_iconSelected);
				}
			}
		}
		// Also reached when the key matches no entry.
		return(string.Empty);
	}
	//===================================================
	private void SetSkinBgForBoy(string _key){
		// Shows exactly one of three backgrounds; a key other than the three skins leaves them as
		// they were.
		if (_key == m_dbFun.m_keys.k_skin1) {
			bgSkinForBoy1.gameObject.SetActive(true);
			bgSkinForBoy2.gameObject.SetActive(false);
			bgSkinForBoy3.gameObject.SetActive(false);
		}else if(_key == m_dbFun.m_keys.k_skin2){
			bgSkinForBoy1.gameObject.SetActive(false);
			bgSkinForBoy2.gameObject.SetActive(true);
			bgSkinForBoy3.gameObject.SetActive(false);
		}else if(_key == m_dbFun.m_keys.k_skin3){
			bgSkinForBoy1.gameObject.SetActive(false);
			bgSkinForBoy2.gameObject.SetActive(false);
			bgSkinForBoy3.gameObject.SetActive(true);
		}
	}	
	//================================================
	//вывод цены на мечи
	public int f_GetPriceSword(string _key){		
		foreach (DataSwords d in m_dataSwords) {
			if (d.m_keyID == _key) {
				return(d.m_price);
			}
		}
		return(0);
	}
	//================================================
	//Синхронизация статусов мечей относительно базы данных для игрока
	public string f_SetStatusSlotSword(string _key, bool _flag){
		if (!_flag) {
			// Sword status is read and written through the same skin calls on db_fun, so sword and
			// skin keys share one store.
			int _status = m_dbFun.f_CheckSkin (_key);
			foreach (DataSwords d in m_dataSwords) {
				if (d.m_keyID == _key) {
					if(_status==-1){
						return(d.m_iconClose);
					}else if(_status == 0){
						return(d.m_iconOpen);
					}else{
						m_dbFun.f_SetSelectSkin(_key,0);
						return(d.m_iconOpen);
					}
				}
			}		
		} else {
			foreach (DataSwords d in m_dataSwords) {
				if (d.m_keyID == _key) {
					m_dbFun.f_SetSelectSkin(_key,1);
					return(d.m_iconSelected);
				}
			}
		}
		return(string.Empty);
	}
}
