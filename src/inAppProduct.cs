/*
 * Holds one store product's id, texts, formatted price and numeric price; after the empty
 * constructor, initProduct sets all five fields at once.
 */
using UnityEngine;

public class inAppProduct
{
	public string id;
	public string title;
	public string description;
	public string price_formatted;
	public float price;
	
	public inAppProduct()
	{
	}
	
	public void initProduct(string _id, string _title, string _des, string _price_formatted, float _price)
	{
		id 							= _id;
		title 						= _title;
		description 				= _des;
		price_formatted 			= _price_formatted;
		price 						= _price;
	}
}
