using UnityEngine;

/// <summary>
/// An item line of a purchase; m_transactionId should match its GAB_Transaction so the two hits
/// pair up.
/// </summary>
public class GAB_Item
{
	public string m_transactionId;			// >= 1  к какой покупке
	public string m_name;					// Name
	public string m_sku;					// >= 1  код товара
	public string m_category;				// Категория
	public string m_price;					// цена с валютой
	public string m_quantity;				// 1
	public string m_currencyCode;			// RUR RUB
	//========================================
	public GAB_Item(string _transactionId, string _name, string _sku, string _category, string _price, string _quantity, string _currencyCode){
		m_transactionId = _transactionId;							// >= 1  к какой покупке
		m_name = _name;												// Name
		m_sku = _sku;												// >= 1  код товара
		m_category = _category;										// Категория
		m_price = _price;											// цена с валютой
		m_quantity = _quantity;										// 1
		m_currencyCode = _currencyCode;								// RUR
	}
}
