using UnityEngine;
using System.Collections;

[System.Serializable]
public class Inventory : MonoBehaviour {
	
	//Windowsthings
	int InventoryID = 1;
	Rect InventoryRect = new Rect();
	public int closeButtonWidth = 20, closeButtonHeight = 20;
	/// <summary>
	/// The grid loops u over InventoryRekker rows and i over InventoryRader columns, giving 25 × 4
	/// = 100 slots; the slot at row u, column i is InvItems index u*4 + i.
	/// </summary>
	int InventoryRekker = 25;
	int InventoryRader = 4;
	int buttonWidth = 40, buttonHeight = 40, offset = 10;
	
	/// <summary>
	/// Scroll position of the grid, kept between GUI passes so the view does not jump back to the
	/// top.
	/// </summary>
	Vector2 inventoryWindowSlider = Vector2.zero;
	
	private PlayerWeapons playerWeapons;
	
	/// <summary>
	/// antallBoks holds the text typed into the sell-amount field and goes back to "1" after each
	/// sale; the item* strings are the description column, filled by ItemDescription and blanked by
	/// DescriptionEmpty.
	/// </summary>
	private string antallBoks = "1", itemName, itemType, itemValue, itemEffect, itemNote;
	public GameObject kamera;	
	public Transform DropPoint;
	public GUITexture bakgrunnsBilde;
	public int screenWidth;
	
	
	/// <summary>
	/// Equipped slot items; Createe, Createe2 and CreateKnife hold the matching spawned objects so
	/// the Remove methods can destroy them.
	/// </summary>
	private Item weapon1, weapon2, knife;
	[System.NonSerialized] public static Item helmet,
	buildingMaterial;
	
	
	
	private GameObject Createe,
	Createe2,
	CreateKnife;
	
	/// <summary>
	/// Declared as object, so it is cast to UnityEngine.Object before every Destroy call.
	/// </summary>
	[System.NonSerialized] public static object CreateBM;
	
	public Texture assaultPic, pistolPic, swordPic, helmetPic, buildingMaterialPic;

	/// <summary>
	/// Set by ToggleInventory; ReadBook also clears it directly.
	/// </summary>
	[System.NonSerialized] public static bool InventoryOn;

	[System.NonSerialized] public static int
	money,
	enemyKills,
	daysPassed,
	bulletsShot,
	bulletsHit;
	
	/// <summary>
	/// Holds Item values and is cast on every read; list order is slot order in the grid, and
	/// several methods remove by index.
	/// </summary>
	[System.NonSerialized] public static UnityScript.Lang.Array InvItems = new UnityScript.Lang.Array();
	
	int CharacterID = 2;
	Rect CharacterRect = new Rect();
	
	int StatsID = 3;
	Rect StatsRect = new Rect();
	
	/// <summary>
	/// sellWhat is the item selected while the shop is open, craftWhat the one selected otherwise;
	/// cnt2 is that item's index in InvItems, which the later Sell, Equip/Use and workbench
	/// removals rely on.
	/// </summary>
	private Item sellWhat, craftWhat;
	private int cnt2;
	private bool shopping;
	/// <summary>
	/// numberOfThings is the amount the Sell button will sell; maxNumber records the stack size of
	/// the selected item.
	/// </summary>
	private int numberOfThings, maxNumber;
	
	[System.NonSerialized] public static bool reading;
	
	/// <summary>
	/// Lays out the windows from the current resolution. At 1600 px wide: offset 20, buttons 80 ×
	/// 80, close button 94 × 40 (integer division), Inventory window 800 wide from x 0, Character
	/// 400 wide from x 800, Stats 400 wide from x 1400, which runs 200 px past the edge until
	/// StatsWindow clamps it back to x 1200.
	/// </summary>
	public void Start() {
	reading = false;
	offset = (Screen.width / 80);
	
	   bakgrunnsBilde = GameObject.FindGameObjectWithTag("InventoryBackground").guiTexture;
	   shopping = false;
		kamera = GameObject.FindGameObjectWithTag("MainCam");
		// PlayerWeapons is read from the object tagged MainCam, and every equip and unequip later
		// starts a coroutine on it.
		playerWeapons = kamera.GetComponent<PlayerWeapons>();
		InventoryRect = new Rect(0,0,Screen.width/2, Screen.height/2);
		CharacterRect = new Rect(Screen.width/2,0,Screen.width/4, Screen.height/2);
		StatsRect = new Rect(Screen.width*0.875f,0,Screen.width/4, Screen.height/2);
		
		buttonWidth = Screen.width/20;
		buttonHeight = Screen.width/20;
		
		closeButtonWidth = Screen.width/17;
		closeButtonHeight = Screen.width/40;
		
		screenWidth = Screen.width;

	}
	
	/// <summary>
	/// Repeats the layout part of Start for a new resolution; window positions are reset as well,
	/// so any dragged position is lost.
	/// </summary>
	public void DoRes() {
		offset = (Screen.width / 80);
		InventoryRect = new Rect(0,0,Screen.width/2, Screen.height/2);
		CharacterRect = new Rect(Screen.width/2,0,Screen.width/4, Screen.height/2);
		StatsRect = new Rect(Screen.width*0.875f,0,Screen.width/4, Screen.height/2);
		
		buttonWidth = Screen.width/20;
		buttonHeight = Screen.width/20;
		
		closeButtonWidth = Screen.width/17;
		closeButtonHeight = Screen.width/40;
		
		screenWidth = Screen.width;
	}
	
	public void Update() {
	// Only a change in width is detected; DoRes stores the new width, so it runs once per change.
	if(screenWidth != Screen.width) gameObject.SendMessage("DoRes");
		// The background texture is looked up again by tag if the reference is lost.
		if(bakgrunnsBilde == null)
			bakgrunnsBilde = GameObject.FindGameObjectWithTag("InventoryBackground").guiTexture;
    if(Input.GetButtonDown("I") && !Pausee.PauseOn && !GetComponent<Talk>().enabled && !GetComponent<Quests>().enabled) SendMessage("ClearWindow");

	// J opens the quest log only while the inventory is closed; PauseInGa is broadcast to children
	// as well as this object.
	if(Input.GetButtonDown("J") && !Pausee.PauseOn && !GetComponent<Talk>().enabled && !InventoryOn && !GetComponent<Quests>().enabled) {
		BroadcastMessage("PauseInGa");
		GetComponent<Quests>().enabled = true;
		GetComponent<Quests>().StartCoroutine(GetComponent<Quests>().Ready());
		
	}
    // E only closes the inventory, since it needs InventoryOn to be true.
    if(Input.GetButtonDown("E") && !Pausee.PauseOn && !GetComponent<Talk>().enabled && InventoryOn  && !GetComponent<Quests>().enabled) SendMessage("ClearWindow");
    
}

/// <summary>
/// Runs its work one frame after it is started. Crafting.PutBack is called while Crafting is still
/// enabled, before it is switched off.
/// </summary>
public IEnumerator ClearWindow() {
yield return null;


	if(GetComponent<Crafting>().enabled) GetComponent<Crafting>().PutBack();
		 
	Shopping.displayShop = false;
	Looting.displayLoot = false;

	GetComponent<Looting>().enabled = false;
   	GetComponent<Crafting>().enabled = false;
	
    
	// ToggleInventory flips the state, so the same routine both opens and closes the inventory.
	SendMessage("ToggleInventory");
	SendMessage("DescriptionEmpty");
}

/// <summary>
/// The windows are drawn only while the inventory is open; the background's pixel inset is a
/// full-screen rectangle shifted back by half the screen in each direction.
/// </summary>
public void OnGUI() {

// Make the GUI window staffs
	if(InventoryOn) {
    	
	    	InventoryRect = GUI.Window(InventoryID, InventoryRect, InventoryWindow, "Inventory", "box");
	    	CharacterRect = GUI.Window(CharacterID, CharacterRect, CharacterWindow, "Character", "box");
	    	StatsRect = GUI.Window(StatsID, StatsRect, StatsWindow, "Stats", "box");
	    	bakgrunnsBilde.enabled = true;
	    	bakgrunnsBilde.pixelInset = new Rect(-(Screen.width/2),-(Screen.height/2),Screen.width,Screen.height);
    } else {
    	bakgrunnsBilde.enabled = false;
    }
}


/// <summary>
/// Each stat is a label at a fixed fraction of the screen height, so rows scale with resolution.
/// </summary>
public void StatsWindow(int id) {
	        GUI.Label(new Rect(Screen.width/80, Screen.height/24, Screen.width/4, Screen.width/40), "Run level: " + PlayerLevels.runLevel);
	        GUI.Label(new Rect(Screen.width/80, Screen.height/13.3f, Screen.width/4, Screen.width/40), "Jump level: " + PlayerLevels.jumpLevel);
	        
	        GUI.Label(new Rect(Screen.width/80, Screen.height/9.23f, Screen.width/4, Screen.width/40), "Recoil level: " + PlayerLevels.rekylLevel);
	        GUI.Label(new Rect(Screen.width/80, Screen.height/7.06f, Screen.width/4, Screen.width/40), "Hipfire level: " + PlayerLevels.hipFireLevel);
	        
	        GUI.Label(new Rect(Screen.width/80, Screen.height/5.71f, Screen.width/4, Screen.width/40), "Health level: " + PlayerLevels.healthLevel);
	        
	        GUI.Label(new Rect(Screen.width/80, Screen.height/4.62f, Screen.width/4, Screen.height/30), "Health: " + PlayerHealth.Health + "/" + PlayerHealth.maxHealth);
	        
	        if(helmet != null)
	        	GUI.Label(new Rect(Screen.width/80, Screen.height/4, Screen.width/4, Screen.height/30), "Armor: " + helmet.effect + "/100");
	        else
	        	GUI.Label(new Rect(Screen.width/80, Screen.height/4, Screen.width/4, Screen.height/30), "Armor: 0/100");
	        
	        GUI.Label(new Rect(Screen.width/80, Screen.height/3.08f, Screen.width/4, Screen.height/30), "Enemies killed: " + enemyKills);
	        GUI.Label(new Rect(Screen.width/80, Screen.height/2.79f, Screen.width/4, Screen.height/30), "Days passed: " + daysPassed);
	        
	        GUI.Label(new Rect(Screen.width/80, Screen.height/2.55f, Screen.width/4, Screen.height/30), "Bullets shot: " + bulletsShot);
	        
	        // Integer division runs before conversion to float, so the result is truncated: 2 hits
	        // from 3 shots gives 200 / 3 = 66 and shows "66%". With no shots and no hits it shows
	        // 100.
	        float accuracy;
	        if(bulletsHit == 0 && bulletsShot == 0)
	        	accuracy = 100;
	        else if(bulletsShot != 0 && bulletsHit == 0)
	        	accuracy = 0;
	        else
	        	accuracy = (bulletsHit*100)/bulletsShot;
	 
	        GUI.Label(new Rect(Screen.width/80, Screen.height/2.35f, Screen.width/4, Screen.height/30), "Accuracy: " + accuracy + "%");
	        
	        // Clamping after the window is drawn keeps it fully on screen even after a drag.
	        StatsRect.x = Mathf.Clamp(StatsRect.x, 0, Screen.width-StatsRect.width);
		StatsRect.y = Mathf.Clamp(StatsRect.y, 0, Screen.height-StatsRect.height);
	    GUI.DragWindow();
}

/// <summary>
/// Draws the item grid, the description column and, depending on mode, the sell panel or the
/// workbench button. With neither shop nor crafting open, hovering describes an item, left click
/// uses it by type and right click drops it; in shop or crafting mode a click only selects it.
/// </summary>
public void InventoryWindow(int id) {
	// Closing also clears shopping, so the sell panel is hidden when the window reopens.
	if(GUI.Button(new Rect(5,5,closeButtonWidth, closeButtonHeight), "Close")) {
		SendMessage("ClearWindow");
		shopping = false;
	}
	GUI.Label(new Rect(10, Screen.height/18, Screen.width/4, Screen.height/30), "Gold: " + money);
	// The content height grows with the button size: at 1600 px wide it is 30 + 80 × 25 + 20 =
	// 2050 px.
	inventoryWindowSlider = GUI.BeginScrollView (new Rect (5,Screen.height/12.5f,Screen.width/4.21f,Screen.height/2.55f), inventoryWindowSlider, new Rect (5,45,170,30 + buttonHeight*InventoryRekker + offset));		
	
	
		// Make a row of boxes
		int cnt = 0;
		// cnt walks the slots row by row and matches the InvItems index; slots past the end of the
		// list draw a numbered empty box.
		for (int u = 0; u < InventoryRekker; u++) {
			// Make a shtuff
			for (int i = 0; i < InventoryRader; i++) {
				Rect other;
				
				other = new Rect(Screen.width/160 + i*buttonWidth, Screen.height/9.23f + u*buttonHeight, buttonWidth, buttonHeight);
				
				if(cnt < InvItems.length) {
					// Normal mode: hovering fills the description, and a click acts on the item.
					if(!Shopping.displayShop && !GetComponent<Crafting>().enabled) {
						if(other.Contains(Event.current.mousePosition)) ItemDescription((Item)InvItems[cnt], cnt);
					    
					    if(GUI.Button(other, ((Item)InvItems[cnt]).texture))
					    {
					    	// Each branch that changes InvItems returns at once, because the list
					    	// has shifted and cnt would no longer match the slots still to be
					    	// drawn in this pass.
					    	if(Event.current.button == 0 && !Shopping.displayShop) {
							    if(((Item)InvItems[cnt]).type == "Primary") {
							    	// The item leaves the list here; AddWeapon puts any previously
							    	// equipped primary back into it.
							    	StartCoroutine(AddWeapon((Item)InvItems[cnt]));
							    	InvItems.RemoveAt(cnt);
							    	return;
							    } else if(((Item)InvItems[cnt]).type == "Secondary") {
							    	StartCoroutine(AddWeaponSecondary((Item)InvItems[cnt]));
							    	InvItems.RemoveAt(cnt);
							    	return;
							    } else if(((Item)InvItems[cnt]).type=="Melee") {
					        		StartCoroutine(AddWeaponKnife((Item)InvItems[cnt]));
					        		InvItems.RemoveAt(cnt);
					        		return;
					        	} else if(((Item)InvItems[cnt]).type=="Helmet") {
					        		StartCoroutine(AddHelmet((Item)InvItems[cnt]));
					        		InvItems.RemoveAt(cnt);
					        		return;
					        	} else if(((Item)InvItems[cnt]).type=="Building Material" || ((Item)InvItems[cnt]).type == "Building Cube") {
					        		StartCoroutine(AddBM((Item)InvItems[cnt]));
					        		InvItems.RemoveAt(cnt);
					        		return;
					        	} else if(((Item)InvItems[cnt]).type=="Book") {
					        		// Books stay in the list; ReadBook closes the inventory.
					        		StartCoroutine(ReadBook((Item)InvItems[cnt]));
					        		return;
					        	} else if(((Item)InvItems[cnt]).type == "Potion") {
					        		// A potion heals, then loses one from its stack or is removed
					        		// when it was the last one.
					        		DrinkPotion((Item)InvItems[cnt]);
					        		if(((Item)InvItems[cnt]).stacks >= 2) {
					        			((Item)InvItems[cnt]).stacks--;
					        		} else if(((Item)InvItems[cnt]).stacks <= 1) {
					        			InvItems.RemoveAt(cnt);
					        		}
					        		return;
					        	} else if(((Item)InvItems[cnt]).type == "Tree") {
					        		// The tree item stays in the list here.
					        		PlantTree((Item)InvItems[cnt]);
					        		return;
					        	}
					    	} else if(Event.current.button == 0 && Shopping.displayShop) {
					      		cnt2 = cnt;
					      		SellManyItems((Item)InvItems[cnt], 1);
					      		return;
					      	} 
					      		
						  	// Right click drops the item at DropPoint. Equipment types become a
						  	// loose object tagged Item and are removed whole; other types lose
						  	// their Build component, and a stack of 5 drops one object and keeps
						  	// 4, while a stack of 1 or an unstackable item is removed.
						  	if(Event.current.button == 1) {
						  		GameObject fakeItem;
						  		fakeItem = (GameObject)Instantiate(((Item)InvItems[cnt]).prefab, DropPoint.position, Quaternion.identity);
						  		if(((Item)InvItems[cnt]).type == "Primary" || ((Item)InvItems[cnt]).type == "Secondary" || ((Item)InvItems[cnt]).type == "Melee" || ((Item)InvItems[cnt]).type == "Helmet") {
						  			fakeItem.transform.tag = "Item";
							    	fakeItem.AddComponent<Rigidbody>();
							    	fakeItem.GetComponent<Collider>().enabled = true;
						    		InvItems.RemoveAt(cnt);
						    		return;
						    	} else {
						    		fakeItem.AddComponent<Rigidbody>();
						    		Destroy(fakeItem.GetComponent<Build>());
						    		fakeItem.GetComponent<Collider>().enabled = true;
						    	}
						    	if(((Item)InvItems[cnt]).stackAble) {
								   	if(((Item)InvItems[cnt]).stacks >= 2) {
										((Item)InvItems[cnt]).stacks--;
										return;
								   	} else if(((Item)InvItems[cnt]).stacks == 1) {
								   	 	InvItems.RemoveAt(cnt);
								   	 	return;
							  		}
						    	} else {
						    		InvItems.RemoveAt(cnt);
						    		return;
						    	}
						    }

					  	}
					} else if(GUI.Button(other, ((Item)InvItems[cnt]).texture)) {
				  		ItemDescription((Item)InvItems[cnt], cnt);
				  	}
				  	
				    // Stackable items show their count in a label just above the button.
				    if(((Item)InvItems[cnt]).stackAble)
				    	GUI.Label(new Rect(Screen.width/160 + i*buttonWidth, Screen.height/9.52f + u*buttonHeight,buttonWidth,buttonHeight), ((Item)InvItems[cnt]).stacks.ToString());
		    	} else
				    GUI.Label(other, (i + u*InventoryRader + 1).ToString(), "box");
				cnt += 1;
			}
		}
	    
	    InventoryRect.x = Mathf.Clamp(InventoryRect.x, 0, Screen.width-InventoryRect.width);
		InventoryRect.y = Mathf.Clamp(InventoryRect.y, 0, Screen.height-InventoryRect.height);
	GUI.EndScrollView();
	
	    
		// The description column sits right of the grid at one third of the window's width.
		GUI.Label(new Rect((Screen.width/3.75f), Screen.height/20, Screen.width/6, Screen.height/24), itemName);
		GUI.Label(new Rect((Screen.width/3.75f), Screen.height/12, Screen.width/4, Screen.height/12), itemType);
		GUI.Label(new Rect((Screen.width/3.75f), Screen.height/8.57f, Screen.width/8, Screen.height/24), itemValue);
		GUI.Label(new Rect((Screen.width/3.75f), Screen.height/6.67f, Screen.width/8, Screen.height/24), itemEffect);
		GUI.Label(new Rect((Screen.width/3.75f), Screen.height/5.4f, Screen.width/8, Screen.height/12), itemNote);
		
		// The sell panel appears only after an item was selected while the shop is open; quest
		// items and keys get no Sell or Equip/Use buttons.
		if(shopping && Shopping.displayShop) {

		if(sellWhat.type != "Quest Item" && sellWhat.type != "Key")
		{

			if(sellWhat.stackAble) {
				// The amount field accepts up to 10 characters.
				antallBoks = GUI.TextField(new Rect((Screen.width/3.75f), 180, 150, 25), antallBoks, 10);
				
				if(antallBoks.Length != 0)
				{
				
					int parsedNumber;
					// Text that does not parse leaves the previous amount in place; a negative
					// number is made positive by Mathf.Abs.
					if(int.TryParse(antallBoks, out parsedNumber))
						numberOfThings = Mathf.Abs(parsedNumber);
					GUI.Label(new Rect((Screen.width/3.75f), 160, 120, 25), "How many? " + numberOfThings);
				}
				else
					GUI.Label(new Rect((Screen.width/3.75f), 160, 120, 25), "How many? 0");
				
			}
				
			// Unstackable items always sell as 1, and larger amounts are cut to the stack size:
			// typing 10 for a stack of 7 sells 7.
			if(GUI.Button(new Rect((Screen.width/3.75f), 220, 100, 25), "Sell!")) {
	      		if(!sellWhat.stackAble)
	      			numberOfThings = 1;
	      		else if(numberOfThings > sellWhat.stacks)
	      			numberOfThings = sellWhat.stacks;
	      		
	      		SellManyItems(sellWhat, numberOfThings);
	      		
	      		antallBoks = "1";
      		}
      		// Equip/Use acts on sellWhat and removes the entry at cnt2, the index saved when it
      		// was selected.
      		if(GUI.Button(new Rect((Screen.width/3.75f), 250, 100, 25), "Equip/Use!")) {
		     if(sellWhat.type == "Primary") {
		     	DescriptionEmpty();
		    	StartCoroutine(AddWeapon(sellWhat));
		    	InvItems.RemoveAt(cnt2);
		    }
		     if(sellWhat.type == "Secondary") {
		     	DescriptionEmpty();
		    	StartCoroutine(AddWeaponSecondary(sellWhat));
		    	InvItems.RemoveAt(cnt2);
		    }
		    if(sellWhat.type=="Melee") {
		    	DescriptionEmpty();
		    	StartCoroutine(AddWeaponKnife(sellWhat));
		    	InvItems.RemoveAt(cnt2);
		    }
		    if(sellWhat.type=="Helmet") {
		    	DescriptionEmpty();
		    	StartCoroutine(AddHelmet(sellWhat));
		    	InvItems.RemoveAt(cnt2);
		    }
		    if(sellWhat.type=="Building Material" || sellWhat.type == "Building Cube") {
		    	DescriptionEmpty();
		    	StartCoroutine(AddBM(sellWhat));
		    	InvItems.RemoveAt(cnt2);
		    }
		    if(sellWhat.type == "Potion") {
        		DrinkPotion(sellWhat);
        		if(sellWhat.stacks >= 2) {
        			sellWhat.stacks--;
        			return;
        		} else if(sellWhat.stacks == 1) {
        			DescriptionEmpty();
        			InvItems.RemoveAt(cnt2);
        		}   		
        	}
      }}} else if(GetComponent<Crafting>().enabled == true && craftWhat != null) {
      	if(GUI.Button(new Rect((Screen.width/3.75f), 250, 125, 25), "Add to workbench")) {
		     GetComponent<Crafting>().AddToBench(craftWhat);
		     InvItems.RemoveAt(cnt2);
		     DescriptionEmpty();
		    }
      }
	
	GUI.DragWindow(); // Make the window draggable
  	
}

/// <summary>
/// Adds price times amount to gold (5 gold × 3 = 15) and passes the item and amount to
/// Shopping.AddShopItem. A stack larger than the amount is reduced and the amount reset to 1; a
/// stack equal to the amount, or any unstackable item, is removed at cnt2. Callers pass an amount
/// no larger than the stack, which the Sell button enforces.
/// </summary>
public void SellManyItems(Item items, int number) {
	money += items.money * number;
	((Shopping)GetComponent("Shopping")).StartCoroutine(((Shopping)GetComponent("Shopping")).AddShopItem(items, number));
	if(items.stackAble) {
		if(items.stacks >= number + 1) {  
	   		items.stacks -= number; 
	   		
	   		maxNumber = items.stacks;
	   		
	   		numberOfThings = 1;
	   	} else if(items.stacks == number) {
		   	InvItems.RemoveAt(cnt2);
		   	DescriptionEmpty();
	   	}
	} else {
	   	InvItems.RemoveAt(cnt2);
		   	DescriptionEmpty();
	   }
	  
}

/// <summary>
/// Clearing shopping hides the sell panel and clearing craftWhat hides the workbench button;
/// sellWhat itself is left as it is.
/// </summary>
public void DescriptionEmpty() {
	shopping = false;
	itemName = "" ;
	itemType = "" ;
	itemValue = "";
	itemEffect = "";
	itemNote = "";
	craftWhat = null;
	
}

/// <summary>
/// Besides filling the description, this records what later buttons act on: with the shop open it
/// sets sellWhat, shopping and an amount of 1, otherwise craftWhat; cnt2 is set in both cases.
/// </summary>
public void ItemDescription(Item items, int cnt) {
	if(Shopping.displayShop) {
		shopping = true;
		numberOfThings = 1;
		sellWhat = items;
	} else
		craftWhat = items;
		
	
	cnt2 = cnt;
	if(items.stackAble)
		maxNumber = items.stacks;
	else
		maxNumber = 1;
		
	itemName = items.tekst;
	itemType = "Type: " + items.type;
	
	itemValue = "Value: " + items.money;
	
	
	// Only weapons, grenades, helmets and potions show an effect line; for other types it is null
	// and the label shows nothing.
	if(items.type=="Primary" || items.type=="Secondary" || items.type=="Melee" || items.type== "Grenade") {
		itemEffect = "Damage: " + items.effect;
	} else if(items.type=="Helmet") {
		itemEffect = "Armor: " + items.effect;
	} else if(items.type =="Potion") {
		itemEffect = "Potion effect: " + items.effect;
	} else
		itemEffect = null;
		
		itemNote = items.note;
		
}

/// <summary>
/// Spawns the book prefab, waits one frame before using it, then marks reading, closes the
/// inventory without going through ToggleInventory and destroys the spawned object after
/// Book.ReadBook returns.
/// </summary>
public IEnumerator ReadBook(Item item) {
	GameObject makeBook = (GameObject)Instantiate(item.prefab, transform.position, Quaternion.identity);
    yield return null;
    reading=true;
    InventoryOn = false;
    makeBook.GetComponent<Book>().ReadBook();
    Destroy(makeBook);
}

/// <summary>
/// The potion's effect value is passed to PlayerHealth.AddHealth as the amount.
/// </summary>
public void DrinkPotion(Item item) {
	Component healthHolder = GetComponent("PlayerHealth");
	((PlayerHealth)healthHolder).AddHealth(item.effect);
	
}

public void PlantTree(Item item) {
	GetComponent<ChopDownTree>().AddTree();
}

/// <summary>
/// Flips InventoryOn and cursor lock together and pauses or unpauses to match. On closing, ammo is
/// refreshed once if any active camera child has a OneWeapon.
/// </summary>
public void ToggleInventory() {
    InventoryOn=!InventoryOn;
    Screen.lockCursor=!Screen.lockCursor;
	if(InventoryOn)
		SendMessage("PauseInGa");
	else {
		SendMessage("UnPauseInGa");
		
		if(kamera.transform.childCount > 0) {
		
			foreach(Transform child in kamera.transform) {
			
				if(child.gameObject.active == true && child.GetComponent<OneWeapon>() != null) { 
					StartCoroutine(UpdateAmmo());
					break;
				}
			}
		}
			
	}
}

/// <summary>
/// Waits a frame; then, unless OneWeapon.start is set, calls AddAmmo for each Bullet entry whose
/// stack differs from the weapon's ammo count.
/// </summary>
public IEnumerator UpdateAmmo() {
yield return null;
if(!OneWeapon.start) {
	for(int x = 0; x < InvItems.length; x++) {
		if(((Item)InvItems[x]).name == "Bullet" && kamera.GetComponentInChildren<OneWeapon>().ammo != ((Item)InvItems[x]).stacks) {
			kamera.GetComponentInChildren<OneWeapon>().AddAmmo();
		}
	}
}
}

// The inventory window draws InvItems anew each GUI pass, so an item added from outside shows from the next frame.
public IEnumerator UpdateItems() {
	yield return null;
}

// Empties a Character window slot whose item is used up (5: the building material) without putting it back.
public void RemoveItem(int slot) {
	if(slot == 5) {
		buildingMaterial = null;
		Destroy((Object)CreateBM);
		playerWeapons.StartCoroutine(playerWeapons.RemoveWeapon());
	}
}

/// <summary>
/// Spawns the bought item's prefab only to read its Item, waits one frame, sets its stacks to the
/// bought amount and then destroys the object. A purchase with the same name as the equipped
/// building material joins that slot (10 equipped + 5 bought = 15); anything else goes through
/// AddItem.
/// </summary>
public IEnumerator AddShopItem(Item fakeItem, int number) {
	GameObject instantiateShopItem = (GameObject)Instantiate(fakeItem.prefab, transform.position, Quaternion.identity);
	  		yield return null;
	  		
	  		instantiateShopItem.GetComponent<OneObject>().fakeItem.stacks = number;
	  		
	  		
	  		if(buildingMaterial != null) {
	  			if(buildingMaterial.name != instantiateShopItem.GetComponent<OneObject>().fakeItem.name)
	  				AddItem(instantiateShopItem.GetComponent<OneObject>().fakeItem);
	  			else
	  				buildingMaterial.stacks += instantiateShopItem.GetComponent<OneObject>().fakeItem.stacks;
	  		} else
	  			AddItem(instantiateShopItem.GetComponent<OneObject>().fakeItem);
  				
			Destroy(instantiateShopItem);

}

/// <summary>
/// Money items only add their value to gold and are never stored. Unstackable items are appended;
/// stackable ones merge into the first entry with the same name (20 + 10 = 30) or are appended. The
/// weapon is told about new bullets only while the inventory is closed.
/// </summary>
public void AddItem(Item fakeItem) {
		if(fakeItem.type == "Money")
			money += fakeItem.money;
		else {
			if(!fakeItem.stackAble)
	  			InvItems.Add(fakeItem);
			if(fakeItem.stackAble) {
			for(int x = 0; x < InvItems.length; x++) {
				if(((Item)InvItems[x]).name == fakeItem.name) {
					((Item)InvItems[x]).stacks += fakeItem.stacks;
					if(((Item)InvItems[x]).type == "Bullet" && !InventoryOn && kamera.transform.childCount > 0 && kamera.GetComponentInChildren<OneWeapon>() != null) {
						kamera.GetComponentInChildren<OneWeapon>().AddAmmo();
					} 
					return;
				}
			}
				InvItems.Add(fakeItem);
		    
		    if(kamera.transform.childCount > 0 && fakeItem.type=="Bullet" && !InventoryOn)
				kamera.GetComponentInChildren<OneWeapon>().AddAmmo();
			
		    }
	    }
    
}

/// <summary>
/// Each slot shows its placeholder picture as a label when empty, or the item's texture as a button
/// that unequips it back to the list; the building material slot also shows its stack count above
/// the button.
/// </summary>
public void CharacterWindow(int id) {
    
	    if(GUI.Button(new Rect(5,5,closeButtonWidth, closeButtonHeight), "Close"))
			SendMessage("ClearWindow");
	    
	    if(weapon1 == null)
	    	GUI.Label(new Rect(-(Screen.width/80)+buttonWidth, Screen.height/5,buttonWidth,buttonHeight), assaultPic, "box");
	    else if(weapon1 != null)
	    	if(GUI.Button(new Rect(-(Screen.width/80)+buttonWidth, Screen.height/5,buttonWidth,buttonHeight), weapon1.texture, "box")) 
			    RemoveWeapon(weapon1);
	    
	    if(weapon2 == null)
	    	GUI.Label(new Rect((Screen.width/8-buttonWidth/2), Screen.height/5, buttonWidth,buttonHeight), pistolPic, "box");
	   	else if(weapon2 != null)
	    	if(GUI.Button(new Rect((Screen.width/8-buttonWidth/2), Screen.height/5, buttonWidth,buttonHeight), weapon2.texture, "box")) {
			    RemoveWeapon2(weapon2);
	    	}
	    	
	    if(knife == null)
	    	GUI.Label(new Rect((Screen.width/3.81f)-buttonWidth*2, Screen.height/5, buttonWidth,buttonHeight), swordPic, "box");
	    else if(knife != null)
	    	if(GUI.Button(new Rect((Screen.width/3.81f)-buttonWidth*2, Screen.height/5, buttonWidth,buttonHeight), knife.texture, "box")) {
			    RemoveWeaponKnife(knife);
	    	}
	    	
	    if(helmet == null)
	    	GUI.Label(new Rect((Screen.width/8-buttonWidth/2), Screen.height/20, buttonWidth,buttonHeight), helmetPic, "box");
	    else if(helmet != null)
	    	if(GUI.Button(new Rect((Screen.width/8-buttonWidth/2), Screen.height/20, buttonWidth,buttonHeight), helmet.texture, "box")) {
			    RemoveHelmet(helmet);
	    	}
	    
	    if(buildingMaterial == null)
	    	GUI.Label(new Rect((Screen.width/8-buttonWidth/2), Screen.height/2.86f, buttonWidth,buttonHeight), buildingMaterialPic, "box");
	    else if(buildingMaterial != null) {
	    	GUI.Label(new Rect((Screen.width/8-buttonWidth/2), Screen.height/3.1f, buttonWidth,buttonHeight), buildingMaterial.stacks.ToString());
	    	if(GUI.Button(new Rect((Screen.width/8-buttonWidth/2), Screen.height/2.86f, buttonWidth,buttonHeight), buildingMaterial.texture, "box")) {
			    RemoveBM(buildingMaterial);
	    	}
	    }
	    
	    CharacterRect.x = Mathf.Clamp(CharacterRect.x, 0, Screen.width-CharacterRect.width);
		CharacterRect.y = Mathf.Clamp(CharacterRect.y, 0, Screen.height-CharacterRect.height);
	    GUI.DragWindow();
}

/// <summary>
/// The helmet has no spawned object, so unequipping only returns it to the list.
/// </summary>
public void RemoveHelmet(Item item) {
	InvItems.Add(item);
	helmet = null;
}

/// <summary>
/// When a helmet is already worn it goes back to the list first, and the new one is set a frame
/// later.
/// </summary>
public IEnumerator AddHelmet(Item item) {
	if(helmet == null) {
		helmet = item;
		yield break;
	} else {
		RemoveHelmet(helmet);
		
		yield return null;
		helmet = item;
	}

}

/// <summary>
/// Spawns the building material under the camera at 0.75 scale, tagged BuildingMaterial, with Build
/// enabled and OneObject and the box collider off, then tells PlayerWeapons. When one is already
/// equipped it is returned first; Unity carries out Destroy at the end of the frame, so the
/// one-frame wait lets the old object go before the new one is made.
/// </summary>
public IEnumerator AddBM(Item item) {
if(buildingMaterial == null) {
		buildingMaterial = item;
		GameObject createdBM = (GameObject)Instantiate(item.prefab, transform.position, Quaternion.identity);
		CreateBM = createdBM;
  		
  		Transform parent = kamera.transform;
 		createdBM.transform.parent = parent;
 		
 		createdBM.transform.tag = "BuildingMaterial";
		
		createdBM.transform.localScale = new Vector3(0.75f,0.75f,0.75f);
		
		createdBM.GetComponent<Build>().enabled = true;
		createdBM.GetComponent<OneObject>().enabled = false;
		createdBM.GetComponent<BoxCollider>().enabled = false;
		
		playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
	} else {
		RemoveBM(buildingMaterial);
		
		yield return null;
		buildingMaterial = item;
		GameObject createdBM2 = (GameObject)Instantiate(item.prefab, transform.position, Quaternion.identity);
		CreateBM = createdBM2;
		
  		Transform parent2 = kamera.transform;
 		createdBM2.transform.parent = parent2;
 		
 		createdBM2.transform.tag = "BuildingMaterial";
		
		createdBM2.transform.localScale = new Vector3(0.75f,0.75f,0.75f);
		
		createdBM2.GetComponent<Build>().enabled = true;
		createdBM2.GetComponent<BoxCollider>().enabled = false;
		createdBM2.GetComponent<OneObject>().enabled = false;
		
		playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
	}	
}

/// <summary>
/// Returns the stack to the list, merging into the first entry with the same name or appending a
/// new one; either way the slot is cleared, the held object destroyed and PlayerWeapons told.
/// </summary>
public void RemoveBM(Item item) {
	for(int u = 0; u < InvItems.length; u++ ) 
   		if(((Item)InvItems[u]).name == item.name) {
   			((Item)InvItems[u]).stacks += item.stacks;
   			
   			buildingMaterial = null;
   			Destroy((Object)CreateBM);
   			playerWeapons.StartCoroutine(playerWeapons.RemoveWeapon());
   			
   			return;
   		}
   	
   	InvItems.Add(item);
   	buildingMaterial = null;
   	Destroy((Object)CreateBM);
   	playerWeapons.StartCoroutine(playerWeapons.RemoveWeapon());
   	
}

/// <summary>
/// Fills the primary slot and spawns its prefab under the camera with OneWeapon on and OneObject
/// off. If the slot is taken, the old weapon returns to the list and the new one is set a frame
/// later, once the old object's Destroy has taken effect. The secondary and melee versions below
/// follow the same steps with their own fields.
/// </summary>
public IEnumerator AddWeapon(Item item) {
	    if(weapon1 == null) {
	    	weapon1 = item;
			
			Createe = (GameObject)Instantiate(weapon1.prefab, transform.position, Quaternion.identity);
  		
	  		Transform parent = kamera.transform;
	 		Createe.transform.parent = parent;
	 		
	 		Createe.GetComponent<OneWeapon>().enabled = true;
	 		Createe.GetComponent<OneObject>().enabled = false;
			
			playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
			
	    } else {
	    	RemoveWeapon(weapon1);
	    	
	    	yield return null;
	    	weapon1 = item;
			
			Createe = (GameObject)Instantiate(weapon1.prefab, transform.position, Quaternion.identity);
	  		
	  		Transform parent2 = kamera.transform;
	 		Createe.transform.parent = parent2;
	 		
	 		Createe.GetComponent<OneWeapon>().enabled = true;
	 		Createe.GetComponent<OneObject>().enabled = false;
			
			playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
			
	    }
	
}

public IEnumerator AddWeaponSecondary(Item item) {
        if(weapon2 == null) {
	    	weapon2 = item;
			
			Createe2 = (GameObject)Instantiate(weapon2.prefab, transform.position, Quaternion.identity);
  		
	  		Transform parent = kamera.transform;
	 		Createe2.transform.parent = parent;
	 		
	 		Createe2.GetComponent<OneWeapon>().enabled = true;
	 		Createe2.GetComponent<OneObject>().enabled = false;
			
			playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
			
	    } else {
	    	RemoveWeapon2(weapon2);
	    	
	    	yield return null;
	    	weapon2 = item;
			
			Createe2 = (GameObject)Instantiate(weapon2.prefab, transform.position, Quaternion.identity);
	  		
	  		Transform parent2 = kamera.transform;
	 		Createe2.transform.parent = parent2;
	 		
	 		Createe2.GetComponent<OneWeapon>().enabled = true;
	 		Createe2.GetComponent<OneObject>().enabled = false;
			
			playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
			
	    }
}

public IEnumerator AddWeaponKnife(Item item) {
        if(knife == null) {
	    	knife = item;
			
			CreateKnife = (GameObject)Instantiate(knife.prefab, transform.position, Quaternion.identity);
  		
	  		Transform parent = kamera.transform;
	 		CreateKnife.transform.parent = parent;
	 		
	 		CreateKnife.GetComponent<OneWeapon>().enabled = true;
	 		CreateKnife.GetComponent<OneObject>().enabled = false;
			
			playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
			
	    } else {
	    	RemoveWeaponKnife(knife);
	    	
	    	yield return null;
	    	knife = item;
			
			CreateKnife = (GameObject)Instantiate(knife.prefab, transform.position, Quaternion.identity);
	  		
	  		Transform parent2 = kamera.transform;
	 		CreateKnife.transform.parent = parent2;
	 		
	 		CreateKnife.GetComponent<OneWeapon>().enabled = true;
	 		CreateKnife.GetComponent<OneObject>().enabled = false;
			
			playerWeapons.StartCoroutine(playerWeapons.AddWeapon());
			
	    }
}

/// <summary>
/// Each unequip returns the item to the list, destroys its spawned object, clears the slot and
/// tells PlayerWeapons.
/// </summary>
public void RemoveWeapon(Item item) {
		InvItems.Add(item);
		Destroy(Createe);
		weapon1 = null;
		playerWeapons.StartCoroutine(playerWeapons.RemoveWeapon());
}
public void RemoveWeapon2(Item item) {
		InvItems.Add(item);
		Destroy(Createe2);
		weapon2 = null;
		playerWeapons.StartCoroutine(playerWeapons.RemoveWeapon());
}
public void RemoveWeaponKnife(Item item) {
		InvItems.Add(item);
		Destroy(CreateKnife);
		knife = null;
		playerWeapons.StartCoroutine(playerWeapons.RemoveWeapon());
}

/// <summary>
/// Empties the list, gold and every slot reference; kill, day and bullet counters are kept.
/// </summary>
public void Die() {
	InvItems.Clear();
	
	money = 0;
	weapon1 = null;
	weapon2 = null;
	knife = null;
	helmet = null;
	buildingMaterial = null;
}

/// <summary>
/// Stats and gold go in as ints and each slot as its item name, with a slot's key deleted when it
/// is empty. Item names and stack counts are written as two arrays in the same order, which Load
/// pairs by index.
/// </summary>
public void Save(){
	PlayerPrefs.SetInt("BulletsHit", bulletsHit);
	PlayerPrefs.SetInt("BulletsShot", bulletsShot);
	PlayerPrefs.SetInt("EnemiesKilled", enemyKills);
	PlayerPrefs.SetInt("DaysPassed", daysPassed);
	PlayerPrefs.SetInt("Money", money);
	
	// ----- EQUIPPED ITEMS -----
	
	if(weapon1 != null)
		PlayerPrefs.SetString("PrimaryWeapon", weapon1.name);
	else
		PlayerPrefs.DeleteKey("PrimaryWeapon");
	
	
	if(weapon2 != null)
		PlayerPrefs.SetString("SecondaryWeapon", weapon2.name);
	else
		PlayerPrefs.DeleteKey("SecondaryWeapon");
	
	
	if(knife != null)
		PlayerPrefs.SetString("MeleeWeapon", knife.name);
	else
		PlayerPrefs.DeleteKey("MeleeWeapon");
	
	
	if(helmet != null)
		PlayerPrefs.SetString("Helmet", helmet.name);
	else
		PlayerPrefs.DeleteKey("Helmet");
		
		
	if(buildingMaterial != null) {
		PlayerPrefs.SetString("BuildingMaterial", buildingMaterial.name);
		PlayerPrefs.SetInt("BuildingMaterialStacks", buildingMaterial.stacks);
	} else {
		PlayerPrefs.DeleteKey("BuildingMaterial");
		PlayerPrefs.DeleteKey("BuildingMaterialStacks");
	}
	
	// ----- ADD ITEM NAMES TO ARRAY AND SAVE -----
	
	string[] names = new string[InvItems.length];
	
	for(int i = 0; i < InvItems.length; i++) {
		names[i] = ((Item)InvItems[i]).name;
	}
	
	// An empty inventory deletes the name array, so Load finds no items to rebuild.
	if(names.Length != 0){
			if(!PlayerPrefsX.SetStringArray("InventoryNames",names))
				Debug.Log("Can't save name!");
		}
	else PlayerPrefs.DeleteKey("InventoryNames");
		
		
		//----- ADD ITEM STACKS TO ARRAY AND SAVE -----
		
	int[] stacks = new int[InvItems.length];
		
	for(int u = 0; u < InvItems.length; u++) {
		stacks[u] = ((Item)InvItems[u]).stacks;
	}
		
	if(stacks.Length != 0) {
		if(!PlayerPrefsX.SetIntArray("InventoryStacks", stacks))
			Debug.Log("Can't save stacks!");
	}
	
}

/// <summary>
/// Rebuilds the saved state one frame per item: each saved name loads
/// Resources/Prefabs/&lt;name&gt;, waits a frame, gets its stack count from the same index of the
/// stack array and is added by OneObject.DoSomething before the object is destroyed. Names must
/// therefore match prefab names. Weapons are equipped through OneObject methods, helmet and
/// building material through AddHelmet and AddBM.
/// </summary>
public IEnumerator Load() {
 	//---- LOAD STATS -----
 	
	bulletsHit = PlayerPrefs.GetInt("BulletsHit");
	bulletsShot = PlayerPrefs.GetInt("BulletsShot");
	enemyKills = PlayerPrefs.GetInt("EnemiesKilled");
	daysPassed = PlayerPrefs.GetInt("DaysPassed");
	money = PlayerPrefs.GetInt("Money");
	
	//---- LOAD INVENTORY ITEMS -----
	
	string[] names = PlayerPrefsX.GetStringArray("InventoryNames"); // grab item names
	int[] stacks = PlayerPrefsX.GetIntArray("InventoryStacks"); // grab item stacks

	for (int u=0; u<names.Length; u++)
	{
		
		GameObject createItem = (GameObject)Instantiate(Resources.Load("Prefabs/" + names[u]), transform.position, Quaternion.identity);
		
		yield return null;

		createItem.GetComponent<OneObject>().sleeping = false;
		
		createItem.GetComponent<OneObject>().fakeItem.stacks = stacks[u];
		
		createItem.GetComponent<OneObject>().DoSomething();
		Destroy(createItem);
		
	}
	
	if(PlayerPrefs.HasKey("PrimaryWeapon")) {
		string getWeapon = PlayerPrefs.GetString("PrimaryWeapon");
		
		GameObject createWeapon = (GameObject)Instantiate(Resources.Load("Prefabs/" + getWeapon), transform.position, Quaternion.identity);
		
		yield return null;
		
		createWeapon.GetComponent<OneObject>().AddWeapon();
		Destroy(createWeapon);
	}
	
	if(PlayerPrefs.HasKey("SecondaryWeapon")) {
		string getWeapon2 = PlayerPrefs.GetString("SecondaryWeapon");
		
		GameObject createWeapon2 = (GameObject)Instantiate(Resources.Load("Prefabs/" + getWeapon2), transform.position, Quaternion.identity);
		
		yield return null;
		
		createWeapon2.GetComponent<OneObject>().AddSecondaryWeapon();
		Destroy(createWeapon2);

	}
	
	if(PlayerPrefs.HasKey("MeleeWeapon")) {
		string getWeapon3 = PlayerPrefs.GetString("MeleeWeapon");
		
		GameObject createWeapon3 = (GameObject)Instantiate(Resources.Load("Prefabs/" + getWeapon3), transform.position, Quaternion.identity);
		
		yield return null;
		
		createWeapon3.GetComponent<OneObject>().AddMeleeWeapon();
		Destroy(createWeapon3);
	}
	
	if(PlayerPrefs.HasKey("Helmet")) {
		string getHelmet = PlayerPrefs.GetString("Helmet");
		
		GameObject createHelmet = (GameObject)Instantiate(Resources.Load("Prefabs/" + getHelmet), transform.position, Quaternion.identity);
		
		yield return null;
		
		StartCoroutine(AddHelmet(createHelmet.GetComponent<OneObject>().fakeItem));
		Destroy(createHelmet);

	}
	
	if(PlayerPrefs.HasKey("BuildingMaterial")) {
		string getBuildingMaterial = PlayerPrefs.GetString("BuildingMaterial");
		
		GameObject createBuildingMaterial = (GameObject)Instantiate(Resources.Load("Prefabs/" + getBuildingMaterial), transform.position, Quaternion.identity);
		
		yield return null;
		
		// The saved stack count is written into the Item before AddBM takes it, so the slot starts
		// with that count.
		int stacksVar = PlayerPrefs.GetInt("BuildingMaterialStacks");
		OneObject tempAddToInventory = createBuildingMaterial.GetComponent<OneObject>();
		tempAddToInventory.fakeItem.stacks = stacksVar;
		
		StartCoroutine(AddBM(createBuildingMaterial.GetComponent<OneObject>().fakeItem));
		Destroy(createBuildingMaterial);

	}
	
}

/// <summary>
/// Resets stats and gold in memory only; PlayerPrefs and the item list are left as they are.
/// </summary>
public void NewSave() {
	enemyKills = 0;
	daysPassed = 0;
	bulletsShot = 0;
	bulletsHit = 0;
	money = 0;
	
}

}
