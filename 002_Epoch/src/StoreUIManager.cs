/*
 * Builds the store screen each time it is enabled: subscribes to free-product and purchase events,
 * hides the free-product nodes, destroys earlier coin entries, then starts a coroutine that asks
 * StoreManager for products and waits until its urunCekiyorum flag clears. RefreshStore then
 * creates one product node per product under the grid, shows the free offers the player may still
 * use, and can scroll to them. Purchase results arrive through OnPurchaseFinished, which enables
 * the buttons and shows a top message. OnDisable drops both subscriptions and hides the loading
 * indicator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreUIManager : MonoBehaviour 
{
	[SerializeField] private GameObject productPrefab;
	/// <summary>
	/// DisableFreeProducts dereferences every element, and Frees scrolls to element 0.
	/// </summary>
	[SerializeField] private FreeProductNode[] freeProducts = new FreeProductNode[4];
	
	
	private List<UIButton> buttons = new List<UIButton>();
	
	/// <summary>
	/// Static, so the list is shared by all instances and outlives one enable; its objects are
	/// destroyed on the next enable.
	/// </summary>
	private static List<GameObject> coinProducts = new List<GameObject>();
	private ResetScrollView scrollView;
	private UIGrid grid;
	private UIScrollView scroll;
	/// <summary>
	/// Set by GoToFrees; read and reset by the next successful RefreshStore.
	/// </summary>
	private bool redirectToFrees;
	
	private Dictionary<FreeOperation, FreeProductNode> freeProductsDictionary = new Dictionary<FreeOperation, FreeProductNode>();
	
	public void GoToFrees()
	{
		redirectToFrees = true;
	}
	
	void Awake()
	{
		scrollView = GetComponentInChildren<ResetScrollView>();
		scroll = scrollView.gameObject.GetComponent<UIScrollView>();
		grid = GetComponentInChildren<UIGrid>();
		freeProductsDictionary = new Dictionary<FreeOperation, FreeProductNode>();
	}
	
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps a disabled store from handling
		// these events.
		Delegates.OnFreeProductsRefreshed += this.RefreshFreeProducts;
		Delegates.OnPurchaseFinished += OnPurchaseFinished;
		
		// Disable all free products
		DisableFreeProducts();
		
		DestroyCoins();
		
		StartCoroutine(GetProducts());
	}
	
	IEnumerator GetProducts()
	{
		Debug.Log("+++ StoreUIManager.GetProducts");
		if(Delegates.OnSomethingLoading!=null)
		{
			Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 4f);
		}
		StoreManager.Instance.GetProducts();
		Debug.Log("+++ StoreUIManager.GetProducts end");
		
		// Waits frame by frame; the store counts as loaded only when products is non-null and
		// non-empty.
		yield return new WaitWhile(()=>StoreManager.Instance.urunCekiyorum == true);
		
		RefreshStore(StoreManager.Instance.products!=null && StoreManager.Instance.products.Count > 0);
	}
	
	void OnDisable()
	{
		Delegates.OnPurchaseFinished -= OnPurchaseFinished;
		
		Delegates.OnFreeProductsRefreshed -= this.RefreshFreeProducts;
		
		// if shop scene is disabled, then remove the loading indicator
		if(Delegates.OnSomethingLoading!=null)
		{
			Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5f);
		}
	}
	
	private void OnPurchaseFinished(PurchaseState state)
	{
		SetInteractible(true);
		Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5f);
		// Queued shows the same message as Failed; any state not listed shows none.
		if(state == PurchaseState.Failed)
		{
			TopMsgUI.Instance.Message(TopMsgType.Error, "PAYMENT FAILED", "The purchase has been failed", string.Empty, true);
		}
		else if(state == PurchaseState.Cancelled)
		{
			TopMsgUI.Instance.Message(TopMsgType.Error, "PAYMENT CANCELLED", "The purchase has been cancelled.", string.Empty, true);
		}
		else if(state == PurchaseState.Queued)
		{
			TopMsgUI.Instance.Message(TopMsgType.Error, "PAYMENT FAILED", "The purchase has been failed", string.Empty, true);
		}
		else if(state == PurchaseState.Succeeded)
		{
			TopMsgUI.Instance.Message(TopMsgType.Info, "PAYMENT SUCCESSFUL", "The purchase has been successful.", string.Empty, true);
		}
	}
	
	public void AddButton(UIButton button)
	{
		buttons.Add(button);
	}
	
	private void SetInteractible(bool isInteractible)
	{
		isInteractible = true;
		for(int i=0; i<buttons.Count; i++)
		{
			UIButton button = buttons[i];
			button.isEnabled = isInteractible;
		}
	}
	
	public void Purchase(string productId)
	{
		TopMsgUI.Instance.Hide();
		SetInteractible(false);
	}
	
	public void RefreshStore(bool success)
	{
		Debug.Log("+++ StoreUIManager.RefreshStore : " + success);
		if(Delegates.OnSomethingLoading!=null)
		{
			Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5f);
		}
		if(success)
		{
			for(int i=0; i<StoreManager.Instance.products.Count; i++)
			{
				Debug.Log("+++++ " + i);
				// Each product gets a new instance under the grid, named by its index, for example
				// 0 followed by the prefab name, and passes that index on so StoreProductNode can
				// pick price and icon.
				GameObject productObj = Custom.CreateObject(productPrefab, grid.transform);
				if(coinProducts.Contains(productObj) == false)
				{
					coinProducts.Add(productObj);
				}
				productObj.transform.localRotation = productPrefab.transform.localRotation;
				productObj.name = i + " " + productPrefab.name;
				productObj.GetComponent<StoreProductNode>().SetCoin(i, StoreManager.Instance.products[i]);
				productObj.SetActive(true);
			}
			EnableFreeProducts();
			// Falls back to a ResetScrollView among the parents when Awake found none among the
			// children.
			if(scrollView == null)
			{
				scrollView = GetComponentInParent<ResetScrollView>();
			}
			if(scrollView != null)
			{
				scrollView.Reset();
			}
			
			if(redirectToFrees)
			{
				// Invoke finds Frees by name, so renaming that method breaks this call.
				Invoke("Frees", .5f);
			}
			redirectToFrees = false;
		}
		else
		{
			// On failure the store goes back with GoBack(true) and shows a connection error.
			MenuManager.Instance.GoBack(true);
			TopMsgUI.Instance.Message(TopMsgType.Error, "CONNECTION ERROR", "Please check your internet connection.", string.Empty, true);
		}
	}
	
	private void DestroyCoins()
	{
		if(coinProducts.Count == 0)
		{
			return;
		}
		for(int i=0; i<coinProducts.Count; i++)
		{
			Destroy(coinProducts[i]);
		}
	}
	
	private void DisableFreeProducts()
	{
		// Rebuilds the type-to-node map on each call; if two nodes share a type, only the first is
		// mapped, though both are hidden.
		freeProductsDictionary = new Dictionary<FreeOperation, FreeProductNode>();
		for(int i=0; i<freeProducts.Length; i++)
		{
			FreeProductNode freeProduct = freeProducts[i];
			freeProduct.gameObject.SetActive(false);
			if(freeProductsDictionary.ContainsKey(freeProduct.type) == false)
			{
				freeProductsDictionary.Add(freeProduct.type, freeProduct);
			}
		}
	}
	
	
	
	private void EnableFreeProducts()
	{
		if(StoreManager.Instance.freeProducts == null)
		{
			if(grid != null)
			{
				grid.repositionNow = true;
			}
			return;
		}
		for(int i=0; i<StoreManager.Instance.freeProducts.Count; i++)
		{
			// Offers rejected by GameManager stay hidden from the last DisableFreeProducts.
			if(GameManager.Instance.CanUseFreeProduct(StoreManager.Instance.freeProducts[i]) == false)
			{
				continue;	
			}
			MarketBedava bedava = StoreManager.Instance.freeProducts[i];
			// System.Enum.Parse throws if enumTip names no FreeOperation member; offers whose type
			// has no node are ignored.
			FreeOperation operation = (FreeOperation)System.Enum.Parse(typeof(FreeOperation), bedava.enumTip);
			if(freeProductsDictionary.ContainsKey(operation) == true)
			{
				freeProductsDictionary[operation].Set(StoreManager.Instance.freeProducts[i]);
				freeProductsDictionary[operation].gameObject.SetActive(true);
			}
		}
		if(grid != null)
		{
			grid.repositionNow = true;
		}
	}
	
	public void RefreshFreeProducts()
	{
		// Hiding first clears nodes for offers no longer usable before the usable ones are shown
		// again.
		DisableFreeProducts();
		EnableFreeProducts();
	}
	
	private void Frees()
	{
		// Moving the grid by the negated local position brings the first free-product node to the
		// grid origin, springing with strength 8.
		SpringPosition.Begin(grid.gameObject, -freeProducts[0].transform.localPosition, 8f);
	}
}
