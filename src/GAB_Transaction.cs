using UnityEngine;

/// <summary>
/// Every field is sent as a string, so revenue and tax formatting is up to the caller.
/// </summary>
public class GAB_Transaction
{
	public string m_transactionId;				// >= 1  код товара
	public string m_affiliation;				// net
	public string m_revenue;					// цена с валютой
	public string m_tax;						// null
	public string m_shipping;					// null
	public string m_currencyCode;				// RUR RUB

	/// <summary>
	/// The values pass through unchanged and become the transaction fields of the analytics hit.
	/// </summary>
	public GAB_Transaction(string _transactionId, string _affiliation, string _revenue, string _tax, string _shipping, string _currencyCode){
		m_transactionId = _transactionId;						// >= 1  код товара
		m_affiliation = _affiliation;							// net
		m_revenue = _revenue;									// цена с валютой
		m_tax = _tax;											// null
		m_shipping = _shipping;									// null
		m_currencyCode = _currencyCode;							// RUR
	}
}
