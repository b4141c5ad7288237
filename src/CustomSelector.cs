/*
 * Each frame this component finds the usable object the player is looking at, shows or hides the
 * selector HUD and cursor for it, and sends it use messages when the use buttons are pressed.
 * Update calls Run3DRaycast, which stores the chosen UsableCustom, its GameObject and a distance
 * in shared fields. Update then reads those fields to decide whether a use is in reach.
 * selectUsable shows the HUD, while DeselectTarget hides it and clears the fields. Start must run
 * first, because it caches the child camera transform, the screen centre, the cursor handler and
 * the layer mask that the raycasts use.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using PixelCrushers;
using PixelCrushers.DialogueSystem;

/// <summary>
/// This class is responsible for detecting a Usable via Raycast and call it's OnUse()
/// method using SendMessage and BroadcastMessage.
/// 
/// You can customize the selector reticle in CustomSelector.Reticle class.
/// </summary>
public class CustomSelector : MonoBehaviour
{
	#region Enumerations
	
	public enum Dimension {
		In2D, 
		In3D
	}
	
	public enum SelectAt {
		CenterOfScreen, 
		MousePosition, 
		CustomPosition
	}
	
	public enum DistanceFrom {
		Camera, 
		GameObject
	}
	
	#endregion

	/// <summary>
	/// Specifies 2D or 3D mode
	/// </summary>
	public Dimension runRaycasts = Dimension.In3D;
	public bool useDefaultGUI = true;
	
	/// <summary>
	/// Detect even if the object is behind another collider
	/// </summary>
	public bool raycastAll = false;
	
	/// <summary>
	/// Used only in normal mode and only for hits on objects with NPCUsable, which are selected
	/// when hit.distance is at least this value.
	/// </summary>
	public float maxSelectionDistance = 30f;
	public float minSelectionDistance = 30f;

	public SelectAt selectAt = SelectAt.CenterOfScreen;
	public DistanceFrom distanceFrom = DistanceFrom.Camera;
	
	protected LayerMask layerMask;
	
	/// <summary>
	/// Gates only the sending of use messages; raycasting and HUD selection still run while
	/// inactive.
	/// </summary>
	public bool  m_active  = true;

	public Vector3 CustomPosition { get; set; }
	
	[System.Serializable]
	public class Reticle
	{
		public Texture2D inRange;
		public Texture2D outOfRange;
		
		
		public float width = 64;
		public float height = 64;
	}
	
	public Reticle reticle;
	
	public Transform actorTransform;

	public bool debug = false;

	/// <summary>
	/// selection holds the GameObject that was hit, so that hitting the same object again keeps the
	/// current selection instead of selecting it again every frame.
	/// </summary>
	private GameObject selection = null;
	private UsableCustom usable = null;
	/// <summary>
	/// Measured either along the ray or from this object's position, depending on distanceFrom, and
	/// compared with the usable's maxUseDistance in Update.
	/// </summary>
	private float distance = 0;

	private Ray lastRay = new Ray();
	private RaycastHit lastHit = new RaycastHit();
	private RaycastHit[] lastHits = new RaycastHit[0];
	
	private Vector3 m_screenCenter;
	private CursorHandler m_cursor;
	private Transform cameraTransform;

	public string  useKey  = "Submit";
	public string  useWithItemKey  = "Alt Submit";
	
	public string  useButton  = "Fire2";
	public string  defaultUseMessage  = "(spacebar to interact)";

	public bool  broadcastToChildren  = true;

	public UsableCustom CurrentUsable
	{
		get {return this.usable;}
	}
	
	public float CurrentDistance
	{
		get {return this.distance;}
	}
	
	public void  Activate (){
		m_active = true;
	}

	public void  Deactivate (){
		m_active = false;
	}
	
	void Start(){
		cameraTransform = transform.FindChild ("FirstPersonCharacter");
		// Computed once at Start, so it reflects the screen size at that moment.
		m_screenCenter = Camera.main.ViewportToScreenPoint (new Vector3 (0.5f, 0.5f, 0.5f));
		m_cursor = FindObjectOfType(typeof(CursorHandler)) as CursorHandler;
		
		// The mask keeps every layer except Player and Events, so rays pass through objects on
		// those two layers.
		layerMask = ~((1<<LayerMask.NameToLayer("Player")) | (1<<LayerMask.NameToLayer("Events")));
	}
	
	void Update()  {
		// Returning while timeScale is zero freezes selection and use while paused.
		if(!enabled || Time.timeScale <= 0 ) return;
		if (Camera.main == null) return;		//Early out if no camera
		// Check if there is a 3DRaycast
		Run3DRaycast ();

		// Example: with maxUseDistance 3, a distance of 2.5 lets the buttons act, while 3.5 keeps
		// the HUD but ignores the buttons.
		if( m_active && (usable != null) && (distance <= usable.maxUseDistance))
		{
			Transform actor = (actorTransform != null) ? actorTransform : transform;
			
			if(IsUseButtonDown())
			{
				SoundManager.instance.play("Select");
				// BroadcastMessage also reaches components on child objects, and
				// DontRequireReceiver keeps a missing OnUse handler from raising an error.
				if( broadcastToChildren )
					usable.gameObject.BroadcastMessage("OnUse", actor, SendMessageOptions.DontRequireReceiver);
				else usable.gameObject.SendMessage("OnUse", actor, SendMessageOptions.DontRequireReceiver);
			}
			
			// Use-with-item needs both the button press and a current inventory item.
			if (IsUseWithItemButtonDown () && InventoryManager.instance.m_currentItem != null) {
				SoundManager.instance.play("Select");
				if (broadcastToChildren)
					usable.gameObject.BroadcastMessage ("OnUseWithItem", actor, SendMessageOptions.DontRequireReceiver);
				else usable.gameObject.SendMessage ("OnUseWithItem", actor, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void Run3DRaycast() {
		Ray ray = Camera.main.ScreenPointToRay(m_screenCenter);
		
		lastRay = ray;
		
		if(raycastAll) {
			//Search for a Usable until reach max usable distance
			RaycastHit[] hits = Physics.RaycastAll(ray, maxSelectionDistance, layerMask);
			lastRay = ray;
			lastHits = hits;
			
			bool found = false;
			
			//Loop objects
			foreach ( RaycastHit hit in hits)
			{
				float dist = ( distanceFrom == DistanceFrom.Camera ) ? hit.distance : Vector3.Distance( gameObject.transform.position, hit.collider.transform.position );
				
				// The current selection, if hit again, is kept only while it can still be
				// selected, and the loop ends either way.
				if(selection == hit.collider.gameObject) {
					if(usable.CanSelect()) {
						found = true;
						distance = dist;
					} else DeselectTarget();
					break;
				}
				
				UsableCustom newUsable = hit.collider.gameObject.GetComponent<UsableCustom>();
				if( newUsable != null ) {
					//Check if the object can be selected
					if(newUsable.CanSelect()) {
						found = true;
						distance = dist;
						usable = newUsable;
						selection = hit.collider.gameObject;
						selectUsable(usable);
						break;
					} else DeselectTarget();
				}
			}
			if(!found) {
				//Deselect
				DeselectTarget();	
			}
		} else { //Normal mode
			RaycastHit hit;
			
			// Normal mode casts from the child camera's forward direction and not from the
			// screen-centre ray.
			if (Physics.Raycast (cameraTransform.position, cameraTransform.forward, out hit, maxSelectionDistance, layerMask)) {
				distance = ( distanceFrom == DistanceFrom.Camera ) ? hit.distance : Vector3.Distance( gameObject.transform.position, hit.collider.transform.position );
				// A hit on an NPC closer than minSelectionDistance is treated as no target.
				if (hit.collider.gameObject.GetComponent <NPCUsable> ()== null || hit.distance >= minSelectionDistance) {
					if(selection != hit.collider.gameObject) {
						//Get the new object
						UsableCustom newUsable = hit.collider.gameObject.GetComponent<UsableCustom>();
						if( (newUsable != null) &&
						    newUsable.CanSelect() ) {
							//Found new object
							usable = newUsable;
							selection = hit.collider.gameObject;
							selectUsable(newUsable);	
						} else DeselectTarget();
					} else {
						//Maintained
						if(!usable.CanSelect()) DeselectTarget();
					}
				} else DeselectTarget ();
			} else DeselectTarget ();
			
			// Kept for the gizmos; after a miss, hit has a null collider, and OnDrawGizmos then
			// skips the sphere.
			lastHit = hit;
		}
	}
	
	/// <summary>
	/// Running selectUsable again re-checks the conversation state, so the HUD can appear for a
	/// usable that was kept selected while the HUD was held back.
	/// </summary>
	public void UpdateUsableSelected() {
		if(usable != null) {
			selectUsable(usable);
		} else {
			DeselectTarget ();
		}
	}
	
	private void selectUsable(UsableCustom a_usable) {
		// The HUD is held back only while a modal conversation with the player is running.
		if(!DialogueManager.IsConversationActive || !DialogSystemTools.IsCurrentConversationWithPlayer() 
			|| (DialogueManager.IsConversationActive && !DialogSystemTools.IsCurrentConversationModal() )) {
			CanvasManager.instance.ShowSelectorHUD(a_usable);
			m_cursor.State = CursorType.STATE_OK;
		}
	}

	private void DeselectTarget() {
		// The feedback is stopped before the fields are cleared, because unselectUsable needs the
		// old usable.
		if(usable != null) unselectUsable(usable);
		usable = null;
		selection = null;
		}
	
	private bool IsUseButtonDown()
	{
		return CrossPlatformInputManager.GetButtonDown(useKey);
	}
	private bool IsUseWithItemButtonDown()
	{
		return CrossPlatformInputManager.GetButtonDown(useWithItemKey);
	}
			
	private void unselectUsable(UsableCustom a_usable) {
			m_cursor.State = CursorType.STATE_DEFAULT;
			a_usable.StopSelectedFeedback();
			CanvasManager.instance.HideSelectorHUD();
		}

	/// <summary>
	/// Draws the last ray in yellow at full selection length, with a green sphere on hits that
	/// carry a Usable and a red one on other hits.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		if( !debug ) return;
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine( lastRay.origin, lastRay.origin + lastRay.direction * maxSelectionDistance );
		
		if( raycastAll )
		{
			// Detect all objects
			foreach( RaycastHit hit in lastHits )
			{
				bool isUsable = hit.collider.GetComponent<Usable>() != null;
				Gizmos.color = isUsable ? Color.green : Color.red;
				Gizmos.DrawWireSphere( hit.point, 0.2f );
			}
		}
		else
		{
			// Detect on first
			if( lastHit.collider != null )
			{
				bool isUsable = lastHit.collider.GetComponent<Usable>() != null;
				Gizmos.color = isUsable ? Color.green : Color.red;
				Gizmos.DrawWireSphere( lastHit.point, 0.2f );
			}
		}
	}
}
