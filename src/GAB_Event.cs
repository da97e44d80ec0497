/// <summary>
/// Builds an analytics event whose value is whole seconds since the previous event of any category.
/// </summary>
public class GAB_Event
{
	#region Enums


	public enum Category
	{
		Buy = 0,
		GoTo,
		GameScena
	}


	public enum ActionGoTo
	{
		AssessGoogle = 0,
		AssessRalvoro,
		CrossProm,		
	}

	public enum ActionGS
	{
		Default = 0,
		Fruits,
	}
	#endregion
	
	//Указать категорию: Покупки-Перекрестная_ссылка-Оценки
	// c = "Оценки" ac = "загружена с app store" la = "Начало загрузки"
	//====================================================
	//Изначальное время игры для подсчета времени с начала игры
	public static float m_timeInput = 0;
	//====================================================

	public string m_category;			//Категория:	 - > push_offwind	Тип события.
	public string m_action;				//Действие: 	 - > Rate		Действие события.
	public string m_label;				//Ярлык: 	 - > ok			Сведения о событии.
	public int m_value;					//Значение - > time2 с	Значение события.

	//Какая категория, переход по..., и время
	public GAB_Event(Category _category, ActionGoTo _action, string _label, float _valueTime){
		m_category = _category.ToString ();
		m_action = _action.ToString ();
		m_label = _label;
		// Example: with the last event at 12.4 and this one at 15.9, the value is (int)3.5 = 3.
		m_value = (int)(_valueTime-m_timeInput);
		// Zero or negative intervals, such as two events in the same second, are sent as 1.
		if (m_value <= 0)
			m_value = 1;
		m_timeInput = _valueTime;
	}
	//Какая категория, какой экшн и время
	public GAB_Event(Category _category, ActionGS _action, string _label, float _valueTime){
		m_category = _category.ToString ();
		m_action = _action.ToString ();
		m_label = _label;
		m_value = (int)(_valueTime-m_timeInput);
		if (m_value <= 0)
			m_value = 1;
		m_timeInput = _valueTime;
	}

	//По строковым данным
	public GAB_Event(Category _category, string _action, string _label, float _valueTime){
		m_category = _category.ToString ();
		m_action = _action;
		m_label = _label;
		m_value = (int)(_valueTime-m_timeInput);
		if (m_value <= 0)
			m_value = 1;
		m_timeInput = _valueTime;
	}
}
