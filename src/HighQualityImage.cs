using UnityEngine;

public class HighQualityImage : MonoBehaviour {

	// The game object that contains the low quality image
	public GameObject lowObject;
	
	private Texture2D lowImage;
	
	// How many pixels make a new pixel, by "multiplier"
	public int multiplier;
	
	private float nextFire;
	
	private int yCounter;
	
	private Texture2D highImage;

	// Use this for one-off initialization
	public void Start () {
	
		// Find the nLength and nHeight of the low quality image
		lowImage = (Texture2D)lowObject.GetComponent<Renderer>().material.mainTexture;
		
		// Create the high quality image
		highImage = new Texture2D(lowImage.width * multiplier, lowImage.height * multiplier);
		
		// Add the highImage to out material
		GetComponent<Renderer>().material.mainTexture = highImage;
		
		GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
		
		// The yCounter needs to be set to 0 before using it
		yCounter = 0;
	}

	public void Update () {
		
		// Check if yCounter is lower than the height of the image
		if(yCounter < highImage.height) {
			
			// Run the MakeHighTexture() function, that calculates the colors
			MakeHighTexture();
			
			// Put the color in highImage
			highImage.Apply();
		}
		
		if(yCounter == highImage.height) {
			
			// If mousebutton0 is pressed:
			if(Input.GetMouseButtonDown(0)) {
				
				// Reset the function
				yCounter = 0;
				
				// Create a new highImage-texture in place of the old one
				Destroy(highImage);
				highImage = new Texture2D(lowImage.width * multiplier, lowImage.height * multiplier);
				
				// Add the new texture as a material to the object
				GetComponent<Renderer>().material.mainTexture = highImage;
		
				GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
			}
		}
		
	}
	
	// The function that calculate the color of every pixel
	public void MakeHighTexture() {
	
	// Color variables
	Color colorNew;
	
	Color colorLow;
	Color colorHigh;
	
	float nr;
	float ng;
	float nb;
	
	// Two for-loops, that first runs through a pixel line in width and then one height
	for(int xHighTemp = 0; xHighTemp < highImage.width; xHighTemp++) {
	
	// Check if both x and y are even numbers
		if(EvenNumber(xHighTemp) && EvenNumber(yCounter)) {
			
			colorNew = lowImage.GetPixel(xHighTemp / multiplier, yCounter / multiplier);
			
			highImage.SetPixel(xHighTemp, yCounter, colorNew);
	
		}
		
		
			// Check if x is an even number
		else if(EvenNumber(xHighTemp) && !EvenNumber(yCounter)) {
			
			colorLow = lowImage.GetPixel(xHighTemp / multiplier, yCounter / multiplier);
			colorHigh = lowImage.GetPixel(xHighTemp / multiplier, yCounter / multiplier + 1);
			
			nr = (Mathf.Max (colorLow.r,colorHigh.r)-Mathf.Min (colorLow.r,colorHigh.r))/2;
			ng = (Mathf.Max (colorLow.g,colorHigh.g)-Mathf.Min (colorLow.g,colorHigh.g))/2;
			nb = (Mathf.Max (colorLow.b,colorHigh.b)-Mathf.Min (colorLow.b,colorHigh.b))/2;
			
			colorNew = new Color(Mathf.Max (colorLow.r,colorHigh.r) - nr, Mathf.Max (colorLow.g,colorHigh.g) - ng, Mathf.Max (colorLow.b,colorHigh.b) - nb);	

			highImage.SetPixel(xHighTemp, yCounter, colorNew);	
		}
		
		
		// Check if y is an even number
		else if(!EvenNumber(xHighTemp) && EvenNumber(yCounter)) {
			
			colorLow = lowImage.GetPixel(xHighTemp / multiplier, yCounter / multiplier);
			colorHigh = lowImage.GetPixel(xHighTemp / multiplier + 1, yCounter / multiplier);
			

			nr = (Mathf.Max (colorLow.r,colorHigh.r)-Mathf.Min (colorLow.r,colorHigh.r))/2;
			ng = (Mathf.Max (colorLow.g,colorHigh.g)-Mathf.Min (colorLow.g,colorHigh.g))/2;
			nb = (Mathf.Max (colorLow.b,colorHigh.b)-Mathf.Min (colorLow.b,colorHigh.b))/2;
			
			colorNew = new Color(Mathf.Max (colorLow.r,colorHigh.r) - nr, Mathf.Max (colorLow.g,colorHigh.g) - ng, Mathf.Max (colorLow.b,colorHigh.b) - nb);		

			highImage.SetPixel(xHighTemp, yCounter, colorNew);
		}
		
		else if(!EvenNumber(xHighTemp) && !EvenNumber(yCounter)) {
			
			colorLow = lowImage.GetPixel(xHighTemp / multiplier, yCounter / multiplier);
			colorHigh = lowImage.GetPixel(xHighTemp / multiplier + 1, yCounter / multiplier + 1);

			nr = (Mathf.Max (colorLow.r,colorHigh.r)-Mathf.Min (colorLow.r,colorHigh.r))/2;
			ng = (Mathf.Max (colorLow.g,colorHigh.g)-Mathf.Min (colorLow.g,colorHigh.g))/2;
			nb = (Mathf.Max (colorLow.b,colorHigh.b)-Mathf.Min (colorLow.b,colorHigh.b))/2;
			
			colorNew = new Color(Mathf.Max (colorLow.r,colorHigh.r) - nr, Mathf.Max (colorLow.g,colorHigh.g) - ng, Mathf.Max (colorLow.b,colorHigh.b) - nb);		

			highImage.SetPixel(xHighTemp, yCounter, colorNew);
		}
		
	}
	
	//If we haven't reached the height in yCounter, run the function once more
	if(yCounter < highImage.height)
	yCounter++; 
	
	// Check value for yCounter.
	Debug.Log(yCounter);
	if(yCounter == highImage.height)
	Debug.Log("Ferdig!");
	
	}
	
	// Check if a number is an even number
	public bool EvenNumber(int number)
	{
		if(number % 2 == 0)
			return true;
		
		return false;
	}
}
