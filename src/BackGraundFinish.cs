using UnityEngine;

/// <summary>
/// Finish screen of a round: the score and, only for a new record, its mark.
/// </summary>
public class BackGraundFinish : MonoBehaviour {
	public GameObject m_finish;      //экран финиша
	public TextMesh m_textTotal;     //очки за игру
	public GameObject m_newRecord;   //отметка нового рекорда

	public void f_FinishShow(int _total, bool _isRecord){
		m_textTotal.text = _total.ToString();
		m_newRecord.SetActive(_isRecord);
		m_finish.SetActive(true);
	}

	public void f_FinishHide(){
		m_finish.SetActive(false);
	}
}
