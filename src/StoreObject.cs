/*
 * Holds one store product's name, ids, price and units. The constructor copies id into appleId and
 * andriodId, and CalibrateProduct later overwrites storeName and price with the given values.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreObject
{
	public string name;
	public string storeName;
	public string id;
	public string appleId;
	public string andriodId;
	public string price;
	public bool isSC;
	public int units;

	public StoreObject (string name, string id, string price, bool isSC  = false, int units = 0)
	{
		this.name = name;
		this.storeName = storeName;
		this.id = id;
		this.appleId = id;
		this.andriodId = id;
		this.price = price;
		this.isSC = isSC;
		this.units = units;
	}

	public void CalibrateProduct (string storeName, string price)
	{
		this.storeName = storeName;
		this.price = price;
	}

	public void BuyMe ()
	{
	}

}
