/*
 * Queues popup messages and shows them one at a time in one shared window. AddMessage appends a
 * MessageContent, and if the window is hidden it turns on the child objects and the dimming plane
 * and has that content lay out the window. Set_OK and Set_No run the front item's callback and
 * then call RemoveCurrentContent. That method clears and drops the front item, then either shows
 * the next one after a short pause or hides everything. A debug window that inspects the OK button
 * can also be drawn when the game's debug flag is on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageBox : MonoBehaviour {
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null before the first Start and after this
	/// object is destroyed.
	/// </summary>
	public static MessageBox Instance;

	/// <summary>
	/// Content classes use index 0 for the main text, 1 for the text under the icon and 2 for the
	/// title, so at least three entries are needed.
	/// </summary>
	public SpriteText[] spriteTexts;
	public Transform iconTrans;
	
	public Transform buttonTrans;
	
	public GameObject blackPlane;
	
	public WindowSizeHandler sizeHandler;
	
	[HideInInspector]
	public LanguageChanger[] languageChangers;
	[HideInInspector]
	public Vector3 originTextPos;
	
	
	[HideInInspector]
	public PackedSprite[] iconSprite;
	[HideInInspector]
	public Material iconMaterial;
	
	
	public Transform yesPos;
	public Transform okPos;
	
	public LanguageChanger yesLang;
	public LanguageChanger noLang;
	
	public MessageButton okButton;
	public MessageButton noButton;
	
	/// <summary>
	/// Written by MessageContent.Show after layout, so it describes the message currently on
	/// screen.
	/// </summary>
	public MessageWindowType currentWindowType;
	
	[HideInInspector]
	public Animation popWindowAnimation;
	
	/// <summary>
	/// Layout values in the window's local units, read by the content classes when they size the
	/// window and stack its parts.
	/// </summary>
	public float buttonBetweenDis = 100f;
	public float widthSpace = 20f;
	public float heightSpace = 20f;
	public float buttonHeight = 60f;
	
	public float minWidth = 150f;
	public float minHeight = 100f;
	
	protected Transform[] trans;
	protected Transform myTrans;
	
	/// <summary>
	/// Mirrors the last Active call, so it is also false during the pause in DelayShowNextContent.
	/// </summary>
	protected bool booShowing = false;
	public bool IsShowing{ get{ return booShowing;} }

	/// <summary>
	/// First-in, first-out queue: element 0 is the message on screen, and later entries wait their
	/// turn.
	/// </summary>
	List<MessageContent> contentList = new List<MessageContent>();
	
	public int MessageCount
	{
		get { return contentList.Count; }
	}

	void OnDestroy()
	{
		Instance = null;
		for(int i=0; i < spriteTexts.Length; i++)
		{
			if(spriteTexts[i] != null)
			{
				spriteTexts[i].text = null;
			}
		}
		
		for(int i=0; i < contentList.Count; i++)
		{
			// Each queued content resets its own fields and the shared texts, and icon content
			// also drops its texture from iconMaterial.
			contentList[i].ClearContent(this);
		}
		contentList.Clear();
		contentList = null;
		
		if(iconMaterial != null)
		{
			Destroy(iconMaterial);
			iconMaterial = null;
		}
	}
		
	void Awake()
	{
		// Requires spriteTexts[0], and at least one PackedSprite with a MeshRenderer under
		// iconTrans.
		originTextPos = spriteTexts[0].transform.localPosition;
		
		// Index 0 is this object's own Transform, which Active skips so the root object itself
		// stays active.
		trans = GetComponentsInChildren<Transform>();
		myTrans = transform;
		languageChangers = GetComponentsInChildren<LanguageChanger>();
		
		iconSprite = iconTrans.GetComponentsInChildren<PackedSprite>();
		iconMaterial = iconSprite[0].GetComponent<MeshRenderer>().material;
	}
	
	void Start () 
	{
		Instance = this;
		
		
		popWindowAnimation = GetComponent<Animation>();	
		
		// A disabled MonoBehaviour gets no OnGUI calls, so the debug window draws only if
		// something enables this component again.
		enabled = false;
		Active(false);
		
		blackPlane.SetActive(false);
	}

	public void PlayePopAnimation()
	{
		popWindowAnimation.Play();
	}

	
	public MessageContent GetMessage(int index)
	{
		if(index >= 0 && index < contentList.Count)
		{
			return contentList[index];
		}
		
		return null;
	}
	
	void Active( bool activeState)
	{
		booShowing = activeState;
		
		// Starts at 1 so only descendants are toggled. The whole hierarchy, buttons included, is
		// switched together.
		for(int i=1; i < trans.Length; i++)
		{
			trans[i].gameObject.SetActive(activeState);
		}
	}
	
	public void ActiveAllContentObject(bool activeState)
	{
		for(int i=0; i < spriteTexts.Length; i++)
		{
			spriteTexts[i].gameObject.SetActive(activeState);
		}
		
		iconTrans.gameObject.SetActive(activeState);
	}
	
	/// <summary>
	/// Default text id for the OK label; it matches MessageContent's initial and reset value of 2.
	/// </summary>
	public const int DEFAULTID = 2;

	public void AddMessage(string infoString, MessageWindowType type = MessageWindowType.OK, 
						   MessageContent.PressOKDelegate okEvent = null, MessageContent.PressNoDelegate noEvent = null,
						   int OkButtonText = DEFAULTID, int NoButtonText = 1)
	{
		MessageContent content = new MessageContent();			
		content.firstString = infoString;
		content.type = type;
		content.pressNo = noEvent;
		content.pressOK = okEvent;
		content.NoButtonText = NoButtonText;
		content.OkButtonText = OkButtonText;
		
		AddMessage(content);
	}
	
	
	/// <summary>
	/// Content is shown at once only when the window is hidden. Otherwise it waits until
	/// RemoveCurrentContent reaches it.
	/// </summary>
	public void AddMessage( MessageContent content)
	{
		contentList.Add(content);
		
		if(!IsShowing)
		{
			Active(true);
			blackPlane.SetActive(true);
			content.Show(this);
		}
		
	}
	
	/// <summary>
	/// With three queued messages, the first is cleared and removed, and the second is shown after
	/// the pause. An empty queue just hides the window and the plane.
	/// </summary>
	public void RemoveCurrentContent()
	{
		if(contentList.Count > 0)
		{
			contentList[0].ClearContent(this);
			contentList.RemoveAt(0);
		}
		
		
		if(contentList.Count > 0)
		{
			StartCoroutine(DelayShowNextContent());
		}
		else
		{
			Active(false);
			blackPlane.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// The window's children are hidden for 0.2 seconds before the new front item lays itself out,
	/// so the next message appears as a fresh popup.
	/// </summary>
	IEnumerator DelayShowNextContent()
	{
		Active(false);
		yield return new WaitForSeconds(0.2f);
		Active(true);
		contentList[0].Show(this);
	}
	
	
	public void Set_OK()
	{
		if(MenuSoundManager.instance != null)
			MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);

		if(contentList.Count > 0 )
		{
			// The callback runs before RemoveCurrentContent, because ClearContent sets pressOK to
			// null. A message added by the callback is queued behind the remaining ones.
			if(contentList[0].pressOK != null)
			{
				contentList[0].pressOK();
			}
			RemoveCurrentContent();
		}
	}
	
	public void Set_No()
	{
		if(MenuSoundManager.instance != null)
			MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);

		if(contentList.Count > 0)
		{
			if(contentList[0].pressNo != null)
			{
				contentList[0].pressNo();
			}
			
			RemoveCurrentContent();
		}
	}

	Rect winRect = new Rect( 0, 0, 300,100);

	
	bool booMeshExist = false;
	MeshRenderer okButtonRenderer;
	Mesh okButtonMesh;
	/// <summary>
	/// Caches the OK button's renderer and mesh on first draw, then shows their state. The button
	/// forces the OK button active and visible.
	/// </summary>
	void DebugWindow(int windowID)
	{

		if(okButtonRenderer == null)
			okButtonRenderer = okButton.GetComponent<MeshRenderer>();
		
		if(okButtonMesh == null)
		{
			okButtonMesh = okButton.GetComponent<MeshFilter>().mesh;
			
			if(okButtonMesh != null)
				booMeshExist = true;
		}
		
		GUILayout.Label("MeshRender : " + okButtonRenderer.enabled);
		GUILayout.Label("localPos : " + okButton.transform.localPosition );
		GUILayout.Label("Pos : " + okButton.transform.position );
		GUILayout.Label("Mesh Exist ? : " + booMeshExist);
		GUILayout.Label("gameObject active ? : " + okButton.gameObject.activeInHierarchy);
		
		GUILayout.Space(10);
		
		if(GUILayout.Button("Show OKButton"))
		{
			okButton.gameObject.SetActive(true);
			okButton.Hide(false);
		}
	}
	
	void OnGUI()
	{
		if(GMCommand.debugFunctionEnabled)
			GUILayout.Window(304, winRect, DebugWindow, "Find OKButton");
	}
} // end of MessageBox
