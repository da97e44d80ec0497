/// <summary>
/// Builds a timing hit measuring milliseconds since the previous timing.
/// </summary>
public class GAB_Timing
{
	#region Enums
	
	
	public enum Category
	{
		BuyTest = 0,
		GoTo,
		GameScena
	}
	
	#endregion
	
	//====================================================
	//Изначальное время игры для подсчета времени с начала игры
	public static float m_timeInput = 0;
	//====================================================
	
	public string m_category;	  			//Категория 						Тип события.
	public string m_userTimingVarName; 		//Название пользовательского времени Действие события.
	public int m_timeInMS; 					//Время в MS
	public string m_timingLabel;			//Ярлык - категория				Сведения о событии.

	
	//Какая категория, Наименование события, время и лейбл
	public GAB_Timing(Category _category, string _userTimingVarName, float _valueTime, string _timingLabel){
		m_category = _category.ToString ();
		m_userTimingVarName = _userTimingVarName;
		// _valueTime is in seconds: 10.25 after a previous 10.0 gives 250 ms.
		m_timeInMS = (int)((_valueTime-m_timeInput)*1000);
		m_timingLabel = _timingLabel;
		m_timeInput = _valueTime;
	}
}
