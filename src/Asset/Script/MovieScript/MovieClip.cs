using UnityEngine;
/// movie display content
public class MovieClip : MonoBehaviour {
	// complete event
	public CompleteEvent completeEvent = null;
	// movie camera node
	public MovieNode[] movieNodes;
	// complete delay time
	public float completeDelayTime = 0f;
	// text id
	public int UITextID = 0;
	// test text 
	public string strTestText = string.Empty;
	// movie camera transform
	public MovieCamera movieCam = null;
	// subtitle transform
	[HideInInspector]
	public SubtilteMover subTitle = null;
	
	// subtitle display speed
	public float subTitleSpeed = 50f;

	// is end
	private bool booTheEnd = false;
	// current node index
	private int intIndex = 0;
	// time count
	private float floTimer = 0f;
	/// <summary>
	/// Counts time spent on the end node; it runs alongside the step timer, so the fade-out can
	/// start before the move steps finish.
	/// </summary>
	private float floEndTimer = 0f;
	// current node step
	private int intStep = -1;
	private float floStartZoomSize = 384f;
	
	// on destroy
	private void OnDestroy() {
		if(movieCam != null) {
			movieCam = null;
		}
		completeEvent = null;
		subTitle = null;
	}
	
	// Use this for initialization
	void Start () {
		// Both are assigned in Action, which sets enabled back to true.
		if(movieCam == null || subTitle == null) {
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// if is not playing
		if(intStep == -1)
			return ;
		
		// if is last node
		if(movieNodes[intIndex].isEndNode)
		{
			floEndTimer += Time.deltaTime;
			// wait because of complete delay ttime
			if(floEndTimer > completeDelayTime && !booTheEnd)
			{
				StartCoroutine(movieCam.FadeOut());
				booTheEnd = true;
			}
		}
		if(intStep == 0) {
			floTimer += Time.deltaTime;
			if(floTimer > movieNodes[intIndex].startDelayTime) {
				intStep = 1;
				floTimer = 0f;
				// The zoom step starts from whatever size the camera has now, not from the
				// previous node's size.
				floStartZoomSize = movieCam.ZoomSize;
			}
		}else if(intStep == 1) {
			// zoom camera 
			if(movieNodes[intIndex].zoomTime <= 0f) {
				// A negative zoomTime keeps the current size and skips zooming; zero snaps
				// straight to zoomSize.
				if(movieNodes[intIndex].zoomTime == 0f) {
					movieCam.ZoomSize = movieNodes[intIndex].zoomSize;
				}
				floTimer = 1f;
			}
			else {
				// floTimer is progress from 0 to 1; with zoomTime 2, after 0.5 s it is 0.25.
				floTimer+= Time.deltaTime / movieNodes[intIndex].zoomTime;
				if(floTimer > 1f) {
					floTimer = 1f;
				}
				// Sine easing slows near the end: at progress 0.5 the size is about 71% of the way
				// to the target.
				movieCam.ZoomSize = Mathf.Lerp(floStartZoomSize, movieNodes[intIndex].zoomSize, Mathf.Sin(Mathf.PI * 0.5f * floTimer));
			}
			
			if(floTimer >= 1f) {
				floTimer = 0f;
				intStep = 2;
			}
		}else if(intStep == 2) {
			// is end of node
			if(intIndex >= movieNodes.Length - 1) {
				// The end-node timer may already have started the fade-out, so it is never started
				// twice.
				if(!booTheEnd) {
					StartCoroutine(movieCam.FadeOut());
					booTheEnd = true;
				}
				enabled = false;
				return ;
			}
			
			// move to next node
			if(movieNodes[intIndex].moveTime <= 0f) {
				floTimer = 1f;
				movieCam.Position = movieNodes[intIndex+1].position;
			}else {
				floTimer+= Time.deltaTime / movieNodes[intIndex].moveTime;
				if(floTimer > 1f) {
					floTimer = 1f;
				}
				movieCam.Position = Vector3.Lerp(movieNodes[intIndex].position, movieNodes[intIndex+1].position, floTimer);
			}
			
			if(floTimer >= 1f) {
				intIndex++;
				floTimer = 0f;
				// Back to step 0 so the next node waits its own start delay.
				intStep = 0;
			}
		}
	}
	
	// Action
	public void Action(MovieCamera _movieCam, SubtilteMover _subTitle) {
		// camera component
		movieCam = _movieCam;
		// camera position
		movieCam.Position = movieNodes[0].position;
		// camera view
		movieCam.ZoomSize = movieNodes[0].zoomSize;
		// fade in event
		movieCam.fadeInEvent = FadeInEvent;
		// fade out event
		movieCam.fadeOutEvent = FadeOutEvent;
		
		// subtitle mover 
		subTitle = _subTitle;
		// subtitle reset
		if(strTestText != string.Empty) {
			subTitle.Reset(strTestText, subTitleSpeed);
		}	
		else {
			subTitle.Reset(TextTable.get_UITextByID(UITextID), subTitleSpeed);
		}
		// start
		StartCoroutine(movieCam.FadeIn());
		enabled = true;
	}
	// open begin
	protected void FadeInEvent()
	{
		// Nodes only start playing once the fade-in has finished.
		intStep = 0;
	}
	// close event
	protected void FadeOutEvent()
	{
		if(completeEvent != null)
		{
			completeEvent();
		}
	}
	
	// create new movie camera node
	public void CreateMovieNode() {
		GameObject newNode = new GameObject("MovieNode", new System.Type[] {typeof(MovieNode)});
		newNode.transform.position = transform.position;
		newNode.transform.parent = transform;
		
		// The array is grown by copying into a new one that is one slot longer.
		MovieNode[] tempNodes = new MovieNode[movieNodes.Length+1];
		for(int i = 0 ; i < movieNodes.Length ; i++) {
			tempNodes[i] = movieNodes[i];
		}
		
		MovieNode newMovieNode = newNode.GetComponent<MovieNode>();
		
		if(movieCam == null) {
			movieCam = GameObject.Find("MovieCamera").GetComponent<MovieCamera>();
		}
		newMovieNode.position = movieCam.transform.position;
		newMovieNode.moveTime = 5f;
		newMovieNode.zoomSize = movieCam.camera.orthographicSize;
		// -1 makes the new node keep the camera's current zoom.
		newMovieNode.zoomTime = -1f;

		tempNodes[tempNodes.Length-1] = newMovieNode;
		
		// The name suffix is the node's index in movieNodes.
		newNode.name+=(tempNodes.Length-1).ToString();
		movieNodes = tempNodes;
	}
	public delegate void CompleteEvent();
}
