using System;

//Kullanicinin satin aldigi arabalar burada tutulur
[Serializable]
public class UserVehicle
{
	//Arabanin kendi index'i
	public int id;
	//Kullanicinin kendi satin aldigi index.
	public int singleId;
	public String ns;
	public String name;
	//Kullanicin arabayi kac kez acisi
	public int openedCount;
	public int hiScore;

	//Oyun icindeki arabalarin indexlerini gostermek icin eklendi. Bu arama collection search yapiyor.
	//Bu sayede performansli calisabiliyor.
	public int internalId;
}
