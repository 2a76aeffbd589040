using UnityEngine;

public class moveOnMouseClick : MonoBehaviour {
	
	private Transform myTransform; 			//this transform 
	private Vector3 destinationPosition; 	//the destination Point
	private float destinationDistance; 		//the distance between myTransform and destinationPosition
	public float moveSpeed; 				//speed that the player will move at
	private CharacterController cont;
	public Camera currentCam;
	
	
	void Start()
	{
		cont = transform.GetComponent<CharacterController>();
		//get my transform
		myTransform = transform;
		//set the destinationPosition to my current position, (i.e. don't move when the game starts)
		destinationPosition = myTransform.position;
	}
	
	void Update()
	{
		//here we are setting the (globally defined) destinationDistance to the current destination
		destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
		
		// Within half a unit of the destination the character counts as arrived and stops, which
		// keeps it from shaking back and forth around the clicked point.
		if (destinationDistance < 0.5f)
		{
			moveSpeed = 0;
		}
		else if (destinationDistance > 0.5f)
		{
			moveSpeed = 3f;
		}
		
		//if we click the left mouse button
		if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0)
		{

			//declare and create a local floor based plane.
			Plane Empty_Plane = new Plane(Vector3.up, myTransform.position);
			//declare and create a ray to the point where the mouse (or mobile press) occurred
			Ray mRay = currentCam.ScreenPointToRay(Input.mousePosition);
			//declare a variable to hold the distance to the point at which the Ray hit the floor plane
			var rayDistance = 0.0f;
			//if our mouse/press Ray intersects our imaginary floor plane,
			//then rayDistance will equal the distance from the origin of our Ray,
			//to the floor plane, along the direction of the ray.
			if (Empty_Plane.Raycast(mRay, out rayDistance))
			{
				//Here we use the Ray object's GetPoint() function to
				//return a 3D world position along our ray at rayDistance.
				//This means that GetPoint(0) would equal the Ray.origin,
				//and that GetPoint(rayDistance) will represent the point where
				//the the player has clicked.
				Vector3 lookTarget = mRay.GetPoint(rayDistance);
				// Set our target to the position at rayDistance along our ray.
				destinationPosition = mRay.GetPoint(rayDistance);
				//calculate the direction for the player to look at
				Quaternion lookRotation = Quaternion.LookRotation(lookTarget - transform.position);
				//rotate the player
				myTransform.rotation = lookRotation;

			}
		}
		else if (Input.GetMouseButton(0) && GUIUtility.hotControl == 0)
		{
			
			//declare and create a local floor based plane.
			Plane Empty_Plane = new Plane(Vector3.up, myTransform.position);
			//declare and create a ray to the point where the mouse (or mobile press) occurred
			Ray mRay = currentCam.ScreenPointToRay(Input.mousePosition);
			//declare a variable to hold the distance to the point at which the Ray hit the floor plane
			var rayDistance = 0.0f;
			//if our mouse/press Ray intersects our imaginary floor plane,
			//then rayDistance will equal the distance from the origin of our Ray,
			//to the floor plane, along the direction of the ray.
			if (Empty_Plane.Raycast(mRay, out rayDistance))
			{
				//Here we use the Ray object's GetPoint() function to
				//return a 3D world position along our ray at rayDistance.
				//This means that GetPoint(0) would equal the Ray.origin,
				//and that GetPoint(rayDistance) will represent the point where
				//the the player has clicked.
				Vector3 lookTarget = mRay.GetPoint(rayDistance);
				// Set our target to the position at rayDistance along our ray.
				destinationPosition = mRay.GetPoint(rayDistance);
				//calculate the direction for the player to look at
				Quaternion lookRotation = Quaternion.LookRotation(lookTarget - transform.position);
				//rotate the player
				myTransform.rotation = lookRotation;
				
			}
		}
		
		
		//if our destinationDistance is still valid
		if (destinationDistance > 0.5f)
		{
			//move myTransform towards the destinationPosition
			myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
		}	
	}
}
