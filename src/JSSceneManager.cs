/*
 * Runs a test screen for in-app purchases through EasyStoreKit: it assigns product identifiers,
 * loads products, buys and restores them, and shows the results. Each button that starts a request
 * switches guiState to Loading, and the event handlers subscribed in Start set it back to MainUI
 * and fill message. Product buttons appear only after ProductsLoaded has stored the product array.
 */
using UnityEngine;
using System;

[System.Serializable]

public class JSSceneManager : MonoBehaviour
{
	public string[] productIdentifiers;
	
	private GUIState guiState;
	private StoreKitProduct[] products;
	private string message;
	private string restoredIdentifiers;
	
	public JSSceneManager()
	{
		guiState = GUIState.MainUI;
	}
	
	public void Start()
	{
		// Subscribes the handlers that end each Loading state. Without them the screen would stay
		// on the wait label.
		ConfigureStoreKitEvents();
		EasyStoreKit.AssignIdentifiers(productIdentifiers);
	}
	
	public void Update()
	{}
	
	public void OnGUI()
	{
		// enable text wrap for all GUI Elements
		GUI.skin.button.wordWrap = true;
		GUI.skin.label.wordWrap = true;
		switch (guiState)
		{
			case GUIState.Loading	:	ShowLoadingUI();
										break;
			case GUIState.MainUI	:	ShowMainUI();
										break;
		}
	}
	
	private void ShowLoadingUI()
	{
		GUI.Label(new Rect( (Screen.width-200)*0.5f,Screen.height*0.5f,200,Screen.height*0.2f ), "Please Wait...");
	}
	
	/// <summary>
	/// Rows are laid out in steps of buttonHeight: the top buttons at y 0, the message at 110,
	/// Restore at 210, and product n (counting from 0) at 310 + 100n.
	/// </summary>
	private void ShowMainUI()
	{
		int buttonHeight = 100;
		int betweenButtonSpace = 10;
		
		if ( GUI.Button( new Rect( 0,0,Screen.width*0.5f,buttonHeight ), "Reassign identifiers" ) )
			EasyStoreKit.AssignIdentifiers(productIdentifiers);
			
		if ( GUI.Button( new Rect( Screen.width*0.5f,0,Screen.width*0.5f,buttonHeight ), "Load Products" ) )
		{
			// Checks reachability first and then payment permission. If either fails, only message
			// changes and the state stays MainUI.
			if ( Application.internetReachability != NetworkReachability.NotReachable  )
			{
				if ( EasyStoreKit.CanMakePayments() )
				{
					// Clearing products hides the restore and product buttons until ProductsLoaded
					// supplies a new array.
					products = null;
					guiState = GUIState.Loading;
					message = String.Empty;
					EasyStoreKit.LoadProducts();
				}
				else
					message = "Application is not allowed to make payments!";
			}
			else
					message = "No internet connection available!";
		}
		
		GUI.Label( new Rect( 0,buttonHeight+betweenButtonSpace,Screen.width,buttonHeight ), message);
		
		// if products are loaded 
		if ( products != null )
		{
			// restore completed transactions
			if ( GUI.Button( new Rect( 0,buttonHeight*2+betweenButtonSpace,Screen.width,buttonHeight ), "Restore Purchases" ) )
			{
				// restoredIdentifiers starts empty here. TransactionRestored then adds one
				// identifier and a space per restored product, and RestoreCompleted shows the
				// result.
				restoredIdentifiers = String.Empty;
				message = String.Empty;
				guiState = GUIState.Loading;
				EasyStoreKit.RestoreProducts();
			}
			
			int y = 3;
			// show buttons for each products
			foreach ( StoreKitProduct product in products )
			{
				if ( GUI.Button( new Rect( 0,y*buttonHeight+betweenButtonSpace,Screen.width,buttonHeight ), product.ToString() ) )
				{
					message = String.Empty;
					guiState = GUIState.Loading;
					// A false return sets the state straight back to MainUI and puts the
					// identifier in message.
					if ( EasyStoreKit.BuyProductWithIdentifier( product.identifier, 1 ) == false )
					{
						message = "Invalid product identifier: "+product.identifier;
						guiState = GUIState.MainUI;
					}
				}
				y++;
			}
		}
	}
	
	
	
	/* StoreKit event handlers */
	
	private void ConfigureStoreKitEvents()
	{
		EasyStoreKit.productsLoadedEvent += ProductsLoaded;
		EasyStoreKit.transactionPurchasedEvent += TransactionPurchased;
		EasyStoreKit.transactionFailedEvent += TransactionFailed;
		EasyStoreKit.transactionRestoredEvent += TransactionRestored;
		EasyStoreKit.transactionCancelledEvent += TransactionCancelled;
		EasyStoreKit.restoreCompletedEvent += RestoreCompleted;
		EasyStoreKit.restoreFailedEvent += RestoreFailed;
	}
	
	public void ProductsLoaded( StoreKitProduct[] products )
	{
		this.products = products;
		guiState = GUIState.MainUI;
	}
	
	public void TransactionPurchased( string productIdentifier )
	{
		message = "Successfully purchased: "+productIdentifier;
		guiState = GUIState.MainUI;
	}
	
	public void TransactionFailed( string productIdentifier, string errorMessage )
	{
		message = "Transaction failed for : "+productIdentifier+" :"+errorMessage;
		guiState = GUIState.MainUI;
	}
	
	public void TransactionRestored( string productIdentifier )
	{
		restoredIdentifiers += productIdentifier + " ";
	}
	
	/// <summary>
	/// Clears Loading but leaves message as the button press left it, which is empty.
	/// </summary>
	public void TransactionCancelled( string productIdentifier )
	{
		guiState = GUIState.MainUI;
	}
	
	public void RestoreCompleted()
	{
		guiState = GUIState.MainUI;
		message = "Restored "+restoredIdentifiers;
	}
	
	public void RestoreFailed( string errorMessage )
	{
		guiState = GUIState.MainUI;
		message = "Restore failed: "+errorMessage;
	}
}
