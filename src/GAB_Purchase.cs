/*
 * Pairs a transaction with its item so GAB.f_Track_Purchase can send both hits.
 */
using UnityEngine;
public class GAB_Purchase
{
	public GAB_Transaction m_transaction; 	//GAB_Transaction
	public GAB_Item m_item;					//GAB_Item
	public GAB_Purchase(GAB_Transaction _transaction, GAB_Item _item){
		m_transaction = _transaction;
		m_item = _item;
	}
}
