/*
 * Serializable garage and shop data for a vehicle: upgrade values stored as strings, handling spec
 * and price.
 */
using UnityEngine;

[System.Serializable]
public class VehicleSpec
{
	public string garageEngine = "0";
	public string garageTorque = "0";
	public string garageTire = "0";
	public string garageChasis = "0";
	public VehicleLevelSpec technicSpec;
	public int price;
	public PriceType priceType;
	
	/// <summary>
	/// Copies into the existing technicSpec instead of replacing it, so technicSpec must not be
	/// null.
	/// </summary>
	public void Clone (VehicleSpec _defaultSpec)
	{
		technicSpec.Clone (_defaultSpec.technicSpec);
		price = _defaultSpec.price;
		priceType = _defaultSpec.priceType;
		
		garageEngine = _defaultSpec.garageEngine;
		garageTorque = _defaultSpec.garageTorque;
		garageTire = _defaultSpec.garageTire;
		garageChasis = _defaultSpec.garageChasis;
		
	}
}
