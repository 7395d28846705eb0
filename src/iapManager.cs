using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class iapManager : MonoBehaviour
{
	public static iapManager instance;
	/// <summary>One label a pack button, in the order of IAPComboUI's product ids.</summary>
	public tk2dTextMesh[] packDetails;

	void Awake ()
	{
		instance = this;
	}

	public void checkForDetails ()
	{
		List<IAPProduct> products = IAPComboUI.instance.retrieveProducts();
		for (int i = 0; i < packDetails.Length && i < products.Count; i++) {
			packDetails[i].text = products[i].title + " " + products[i].price;
		}
	}
}
