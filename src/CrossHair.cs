using UnityEngine;

public class CrossHair : MonoBehaviour
{
    public GUITexture guiCrosshair;    //  What the aim looks like when its moving
    public Texture2D dot;    // Whatt the aim looks like in "dot mode"
    public Texture2D aim;    // What the aim looks like in "aim mode"
	public Vector3 GuiPos = new Vector3(0.5f, 0.5f, 0);
    public Color startColor = Color.white;   
    public Color friendColor = Color.green;   
    public Color enemyColor = Color.red;   
    public float Speed = 0.1f;
	public float minguiSize = 48.0f;
	public static float minGui;      // A variable of the size of the GUI in the middle of the screen
	private float guiSize = 0.1f;      // A variable of the size of the GUI when moving
	private Rect position;   // Get the position of the crosshair
	private bool moving;  // True/false if moving
	public GameObject kamera;

	//Load the texture before it is shown
	public void Start () {
	guiCrosshair = GameObject.FindGameObjectWithTag("Aim").GetComponent<GUITexture>();
	kamera = GameObject.FindWithTag("MainCam");
	guiCrosshair.enabled = true;
	guiCrosshair.transform.position = GuiPos;
	guiSize = minguiSize;
	minGui = minguiSize;
	guiCrosshair.color = startColor;
	}

	public void Update () {
	
	if(guiCrosshair == null)
	guiCrosshair = GameObject.FindGameObjectWithTag("Aim").GetComponent<GUITexture>();
	
	//If Sights are not pressed, Game is not paused, and player moves:
	if(!Input.GetButton ("Sights") && !Pausee.PauseOn && !OneWeapon.ladetid && !Inventory.InventoryOn && kamera.transform.childCount > 0 && kamera.GetComponent<PlayerWeapons>().WeaponType != WeaponTyper.BuildingMaterial) {
		guiCrosshair.enabled = true;
		
		//Make the crosshair bigger, and in "aim format"
		guiSize = Mathf.SmoothDamp (guiCrosshair.pixelInset.width , minGui, ref Speed, 0.1f);
		guiCrosshair.texture = aim;
		Rect inset = guiCrosshair.pixelInset;
		// Make the width of the cross hair grow to the aim's size
		inset.width = guiSize;
		// Make the height of the cross hair grow to the aim's size
		inset.height = guiSize;
		// Keep the cross hair centred on x
		inset.x = -(guiSize /2);
		// Keep the cross hair centred on y
		inset.y = -(guiSize /2);
		guiCrosshair.pixelInset = inset;
	}
	
	//If game is not paused, inventory is off, and there is no weapon or building material is held
	else if(!Pausee.PauseOn && !Inventory.InventoryOn && (kamera.transform.childCount == 0 || kamera.GetComponent<PlayerWeapons>().WeaponType == WeaponTyper.BuildingMaterial)) {
		guiCrosshair.enabled = true;
		guiCrosshair.texture = dot;
		
			Rect inset = guiCrosshair.pixelInset;
		
			// Set the width of the cross hair.
			inset.width = Screen.width / 75;
		
			// Set the height of the cross hair.
			guiSize = inset.width ;
			inset.height = guiSize;
		
			// Adjust the x coordinate of the cross hair.
			inset.x = -(inset.width / 2);
			
			// Adjust the y coordinate of the cross hair.
			inset.y = -(inset.width / 2);
			
			guiCrosshair.pixelInset = inset;
	}
	else{
		guiCrosshair.enabled = false;
	}
	
	}
	
	public void ChangeColor (string name)
	{
		if(name == "Enemy")
			guiCrosshair.color = enemyColor;
		if(name == "Nothing")
			guiCrosshair.color = startColor;
		if(name == "Friend")
			guiCrosshair.color = friendColor;
	}
}
