/*
 * Reads up to three joysticks each frame through Unity's legacy Input API into ControllerPacket
 * snapshots and answers button and analog queries against them. Update keeps last frame's packets
 * in mPadDataOld and fetches the joystick names. It then picks a button/axis layout for each pad
 * by substring-matching its name against mPADS, and applies a stick dead zone. The per-pad
 * isDown/isPressed/isReleased/getAnalog read those packets, and their overloads without an id
 * combine all active pads. checkControllersState derives PadCount by comparing names with a
 * growing history list, and checkLastInput records whether a pad or a touch gave the last input.
 * Start must run before Update or any query, since it allocates the packet arrays.
 */
using System.Collections.Generic;
using UnityEngine;

public class PadController : MonoBehaviour {
	
	/// <summary>
	/// Caps how many pads are read and sizes the packet arrays; joysticks past the third name are
	/// ignored, and any id passed to the query methods must be below this.
	/// </summary>
	private 	static int  		mMAXCONTROLLERS = 3;
	private 	static string   	mVersion = "0.03";
	
	/// <summary>
	/// mActivePadCount is the joystick name count clamped to 0..3 and bounds every per-pad loop;
	/// mRealPadCount starts from it, is lowered by checkControllersState for slots whose name
	/// changed, and is what PadCount reports.
	/// </summary>
	private 	int                 mActivePadCount,
	                                mRealPadCount;
	/// <summary>
	/// Current frame's packet per slot, filled by the read methods and queried by isDown and
	/// getAnalog.
	/// </summary>
	private         ControllerPacket[]  mPadData;
	/// <summary>
	/// Previous frame's packets, set at the start of Update; isPressed and isReleased compare
	/// against them to detect edges.
	/// </summary>
	private         ControllerPacket[]  mPadDataOld;
	/// <summary>
	/// Joystick names for this frame, replaced on every Update and null until the first Update has
	/// run.
	/// </summary>
	private string[]                mPadName;
	/// <summary>
	/// Name recorded for each slot when that slot first appeared; the list only grows, so a slot
	/// keeps its first-seen name for later comparisons.
	/// </summary>
	private         List<string>        mPadNameCopy;
	
	/// <summary>
	/// True when the last detected input came from a pad, false after any touch; checkLastInput
	/// leaves it unchanged when neither happens.
	/// </summary>
	public bool wasPadControllerLast = false;
	
	/// <summary>
	/// Name fragments matched with Contains against joystick names; indices 0 to 10 select a reader
	/// in Update, and KnownPad also checks index 11.
	/// </summary>
	private        string[]            mPADS = new string[12] { 
		"NVIDIA Controller v01", 
		"Controller (Wireless Gamepad F710)", 
		"XBOX 360 For Windows", 
		"Afterglow Gamepad for Xbox 360", 
		"Broadcom Bluetooth HID", 
		"Generic X-Box pad", 
		"Xbox",  
		"X-Box",  
		"Dualshock",  
		"Logitech Cordless Rumblepad 2",  
		"Zeemote", 
		"Gamepad" 
	};

	/**
	 * <summary>
	 * Return count of attached pads
	 * </summary>
	 * 
	 * <returns>
	 * Count of attached pads
	 * </returns>
	 **/
	public int PadCount(){
		// Reports the adjusted count from checkControllersState, not the raw name count, so it can
		// be lower than the number of slots Update reads.
		return mRealPadCount;
	}
	
	/// <summary>
	/// True if the name in slot id contains any mPADS entry; id must index the names fetched by the
	/// last Update, so this cannot run before Update.
	/// </summary>
	public bool KnownPad(int id){
		bool ret = false;
		foreach(string pad in mPADS){
			if(mPadName[id].Contains(pad)){
				ret = true;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Subscribes the crash handler and allocates the packet arrays; queries made before this runs
	/// have no packets to read.
	/// </summary>
	void Start(){
		// On a crash event with a pad attached, writes the isAndroidTV preference and logs one
		// analytics event; the HasKey check limits this to once per saved preferences.
		GameManager.OnCrash += () => {
			if(PadCount() > 0 && !PlayerPrefs.HasKey("isAndroidTV"))
			{
				PlayerPrefs.SetString("isAndroidTV", "YES");
				Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("Environment", "TVConnected", string.Empty, 1);
			}
		};
		mPadNameCopy = new List<string> ();
		mPadData    = new ControllerPacket [mMAXCONTROLLERS];
		mPadDataOld = new ControllerPacket [mMAXCONTROLLERS];
		// Each slot gets its own packet in both arrays, so reads and edge comparisons never meet a
		// null entry.
		for(int i = 0; i < mMAXCONTROLLERS; i++){
			mPadData[i]     = new ControllerPacket();
			mPadDataOld[i]  = new ControllerPacket();
		}
	}
	
	void Update(){
		//store previous data
		for(int id = 0; id < mMAXCONTROLLERS; id++){
			mPadDataOld[id] = mPadData[id]; 
		}
		mPadName    = Input.GetJoystickNames ();
		mActivePadCount  = mPadName.Length;
		// Clamping keeps a fourth or later joystick from indexing past the three packets.
		mActivePadCount     = Mathf.Clamp (mActivePadCount, 0, mMAXCONTROLLERS);
		//check are controllers still connected
		checkControllersState ();
		// Runs before this frame's reads, so it judges input from the packets left by the previous
		// frame.
		checkLastInput ();
		for(int controler = 0; controler < mActivePadCount; controler++){
			// Every pad is first read with the default layout, then each matching mPADS entry
			// below re-reads it with its own layout. The checks are not exclusive, so when a name
			// contains several entries the last match in this order wins. Entries 1, 8, 9 and 10
			// re-apply the default layout, and names matching nothing keep it.
			readDIRECT(controler); //read default
			if(mPadName[controler].Contains(mPADS[0])){
				readSHIELDPAD(controler);
			}
			if(mPadName[controler].Contains(mPADS[1])){
				readDIRECT(controler);
			}
			if(mPadName[controler].Contains(mPADS[2])){
				readXBOX360(controler);
			}
			if(mPadName[controler].Contains(mPADS[3])){
				readXBOX360(controler);
			}
			if(mPadName[controler].Contains(mPADS[4])){
				readSHIELDPAD(controler);
			}
			if(mPadName[controler].Contains(mPADS[5])){
				readXBOX360(controler);
			}
			if(mPadName[controler].Contains(mPADS[6])){
				readXBOX360(controler);
			}
			if(mPadName[controler].Contains(mPADS[7])){
				readXBOX360(controler);
			}
			if(mPadName[controler].Contains(mPADS[8])){
				readDIRECT(controler);
			}
			if(mPadName[controler].Contains(mPADS[9])){
				readDIRECT(controler);
			}
			if(mPadName[controler].Contains(mPADS[10])){
				readDIRECT(controler);
			}
			// The dead zone is applied after whichever layout ran last.
			filterAnalogs(controler);
		}
		isAnythingClicked ();
	}
	
	private void checkControllersState(){
		// Starts from the clamped slot count and subtracts one for each slot whose current name
		// differs from the name first recorded for it.
		mRealPadCount = mActivePadCount;
		int oldCount = mPadNameCopy.Count;
		// Appends names for slots not yet recorded, so mPadNameCopy is at least as long as
		// mPadName and the loop below can index it.
		while (mPadName.Length > mPadNameCopy.Count) {
			mPadNameCopy.Add(mPadName[mPadNameCopy.Count]);
		}
		for(int i = 0; i < mActivePadCount; i++)
		{
			// A newly recorded slot with an empty name is marked WOname, which the next check
			// skips, so that slot is never subtracted. Example: first-frame names ["P", ""] record
			// ["P", "WOname"] with count 2; if a later frame reports ["", ""], slot 0 differs from
			// "P" and the count drops to 1, while slot 1 is skipped.
			if (i >= oldCount && mPadNameCopy[i] == string.Empty) {
				mPadNameCopy[i] = "WOname";
			}
			if( (mPadNameCopy[i] != "WOname") && (mPadNameCopy[i] != mPadName[i]))
			{
				mRealPadCount--;
			}
		}
	}
	
	void checkLastInput(){
		// Touch takes priority, so any touch clears the flag even when a pad is also in use.
		if (Input.touchCount > 0) {
			wasPadControllerLast = false;
		} else if (isAnythingClicked ()) {
			wasPadControllerLast = true;
		}
	}

	/// <summary>
	/// True if any combined stick axis is nonzero or any face or d-pad button is held on any active
	/// pad; triggers, shoulders, stick clicks and pause are not checked. Sticks go through the
	/// summing getAnalog, so opposite values on two pads, such as 0.5 and -0.5, cancel to 0 and
	/// count as idle.
	/// </summary>
	public bool isAnythingClicked() {
		bool ret = false;
		ret |= getAnalog (ControllerAnalogs.LEFTX) == 0f ? false : true;
		ret |= getAnalog (ControllerAnalogs.LEFTY) == 0f ? false : true;
		ret |= getAnalog (ControllerAnalogs.RIGHTX) == 0f ? false : true;
		ret |= getAnalog (ControllerAnalogs.RIGHTY) == 0f ? false : true;
		ret |= isDown (ControllerButtons.BUTA);
		ret |= isDown (ControllerButtons.BUTB);
		ret |= isDown (ControllerButtons.BUTX);
		ret |= isDown (ControllerButtons.BUTY);
		ret |= isDown (ControllerButtons.LEFT);
		ret |= isDown (ControllerButtons.DOWN);
		ret |= isDown (ControllerButtons.UP);
		ret |= isDown (ControllerButtons.RIGHT);
		return ret;
	}
	
	private void filterAnalogs(int id){
		// Dead zone of 0.05 on each stick axis: 0.04 becomes 0 and -0.06 is kept; trigger values
		// are not filtered.
		float eps = 0.05f;
		if(Mathf.Abs(mPadData[id].leftStickX) < eps){
			mPadData[id].leftStickX = 0.0f;
		}
		if(Mathf.Abs(mPadData[id].leftStickY) < eps){
			mPadData[id].leftStickY = 0.0f;
		}
		if(Mathf.Abs(mPadData[id].rightStickX) < eps){
			mPadData[id].rightStickX = 0.0f;
		}
		if(Mathf.Abs(mPadData[id].rightStickY) < eps ){
			mPadData[id].rightStickY = 0.0f;
		}
	}
	
	/// <summary>
	/// Layout used for entries 2, 3, 5, 6 and 7: face buttons 0 to 3, shoulders 4 and 5, stick
	/// clicks 8 and 9, pause 7, triggers on the 9th and 10th axes.
	/// </summary>
	private void readXBOX360(int id){
		// Unity joystick numbers are 1-based, so slot 0 reads joystick 1 and axis names prefixed
		// 1_.
		string number = (id+1).ToString();
		mPadData[id].butX       = Input.GetButton ("joystick "+number+" button 2")? true : false;
		mPadData[id].butY       = Input.GetButton ("joystick "+number+" button 3")? true : false;
		mPadData[id].butA       = Input.GetButton ("joystick "+number+" button 0")? true : false;
		mPadData[id].butB       = Input.GetButton ("joystick "+number+" button 1")? true : false;
		mPadData[id].leftTop    = Input.GetButton ("joystick "+number+" button 4")? true : false;
		mPadData[id].rightTop   = Input.GetButton ("joystick "+number+" button 5")? true : false;
		mPadData[id].leftAsDown = Input.GetButton ("joystick "+number+" button 8")? true : false;
		mPadData[id].rightAsDown= Input.GetButton ("joystick "+number+" button 9")? true : false;
		
		// These axis names must be defined in the project's Input Manager, because Input.GetAxis
		// throws for an undefined name.
		mPadData[id].leftStickX     = Input.GetAxis (""+number+"_X axis");
		mPadData[id].leftStickY     = Input.GetAxis (""+number+"_Y axis");
		mPadData[id].rightStickX    = Input.GetAxis (""+number+"_3rd axis");
		mPadData[id].rightStickY    = Input.GetAxis (""+number+"_4th axis");
		
		// The 5th and 6th axes act as a d-pad: negative 5th is left, positive is right, negative
		// 6th is up and positive is down; zero leaves both directions false.
		float hat5th                = Input.GetAxis (""+number+"_5th axis");
		float hat6th                = Input.GetAxis (""+number+"_6th axis");
		mPadData[id].left = (hat5th < 0.0f)? true : false;
		mPadData[id].right = (hat5th > 0.0f)? true : false;
		mPadData[id].up = (hat6th < 0.0f)? true : false;
		mPadData[id].down = (hat6th > 0.0f)? true : false;
		
		mPadData[id].leftTrigger        = Input.GetAxis (""+number+"_9th axis");
		mPadData[id].rightTrigger       = Input.GetAxis (""+number+"_10th axis");
		
		mPadData[id].pause  = Input.GetButton("joystick "+number+" button 7")? true : false;
	}
	
	/// <summary>
	/// Layout for entries 0 and 4: face buttons on 0, 6, 7 and 8, shoulders 5 and 4, stick clicks 3
	/// and 2, pause 10, triggers on the 13th and 12th axes; sticks and d-pad match the other
	/// readers.
	/// </summary>
	private void readSHIELDPAD(int id){
		string number = (id+1).ToString();
		mPadData[id].butX       = Input.GetButton ("joystick "+number+" button 7")? true : false;
		mPadData[id].butY       = Input.GetButton ("joystick "+number+" button 6")? true : false;
		mPadData[id].butA       = Input.GetButton ("joystick "+number+" button 0")? true : false;
		mPadData[id].butB       = Input.GetButton ("joystick "+number+" button 8")? true : false;
		mPadData[id].leftTop    = Input.GetButton ("joystick "+number+" button 5")? true : false;
		mPadData[id].rightTop   = Input.GetButton ("joystick "+number+" button 4")? true : false;
		mPadData[id].leftAsDown = Input.GetButton ("joystick "+number+" button 3")? true : false;
		mPadData[id].rightAsDown= Input.GetButton ("joystick "+number+" button 2")? true : false;
		
		mPadData[id].leftStickX     = Input.GetAxis (""+number+"_X axis");
		mPadData[id].leftStickY     = Input.GetAxis (""+number+"_Y axis");
		mPadData[id].rightStickX    = Input.GetAxis (""+number+"_3rd axis");
		mPadData[id].rightStickY    = Input.GetAxis (""+number+"_4th axis");
		
		float hat5th                = Input.GetAxis (""+number+"_5th axis");
		float hat6th                = Input.GetAxis (""+number+"_6th axis");
		mPadData[id].left = (hat5th < 0.0f)? true : false;
		mPadData[id].right = (hat5th > 0.0f)? true : false;
		mPadData[id].up = (hat6th < 0.0f)? true : false;
		mPadData[id].down = (hat6th > 0.0f)? true : false;
		
		mPadData[id].leftTrigger        = Input.GetAxis (""+number+"_13th axis");
		mPadData[id].rightTrigger       = Input.GetAxis (""+number+"_12th axis");
		
		mPadData[id].pause  = Input.GetButton("joystick "+number+" button 10")? true : false;
	}
	
	/// <summary>
	/// Default layout applied to every pad before any name match: face buttons on 0, 1, 3 and 4,
	/// shoulders 2 and 5, stick clicks 6 and 7, pause 8, triggers on the 13th and 12th axes.
	/// </summary>
	private void readDIRECT(int id){
		string number = (id+1).ToString();
		mPadData[id].butX       = Input.GetButton ("joystick "+number+" button 4")? true : false;
		mPadData[id].butY       = Input.GetButton ("joystick "+number+" button 1")? true : false;
		mPadData[id].butA       = Input.GetButton ("joystick "+number+" button 0")? true : false;
		mPadData[id].butB       = Input.GetButton ("joystick "+number+" button 3")? true : false;
		mPadData[id].leftTop    = Input.GetButton ("joystick "+number+" button 2")? true : false;
		mPadData[id].rightTop   = Input.GetButton ("joystick "+number+" button 5")? true : false;
		mPadData[id].leftAsDown = Input.GetButton ("joystick "+number+" button 6")? true : false;
		mPadData[id].rightAsDown= Input.GetButton ("joystick "+number+" button 7")? true : false;
		
		mPadData[id].leftStickX     = Input.GetAxis (""+number+"_X axis");
		mPadData[id].leftStickY     = Input.GetAxis (""+number+"_Y axis");
		mPadData[id].rightStickX    = Input.GetAxis (""+number+"_3rd axis");
		mPadData[id].rightStickY    = Input.GetAxis (""+number+"_4th axis");
		
		float hat5th                = Input.GetAxis (""+number+"_5th axis");
		float hat6th                = Input.GetAxis (""+number+"_6th axis");
		mPadData[id].left = (hat5th < 0.0f)? true : false;
		mPadData[id].right = (hat5th > 0.0f)? true : false;
		mPadData[id].up = (hat6th < 0.0f)? true : false;
		mPadData[id].down = (hat6th > 0.0f)? true : false;
		
		mPadData[id].leftTrigger        = Input.GetAxis (""+number+"_13th axis");
		mPadData[id].rightTrigger       = Input.GetAxis (""+number+"_12th axis");
		
		mPadData[id].pause  = Input.GetButton("joystick "+number+" button 8")? true : false;
	}
	
	/**
	 * <summary>
	 * Converts PadData into nice debug string
	 * </summary>
	 * <param name='id'>
	 * Pad identifier
	 * </param>
	 * 
	 * <returns>
	 * Poad data debug string
	 * </returns>
	 **/
	private string DebugPadData(int id){
		// Reads through isDown and getAnalog, so it shows the mapped, dead-zoned values of slot id
		// rather than raw input.
		string ret = " ";
		ret += "X:" + ((isDown(id, ControllerButtons.BUTX))? "1":"0");
		ret += " Y:" + ((isDown(id, ControllerButtons.BUTY))? "1":"0");
		ret += " A:" + ((isDown(id, ControllerButtons.BUTA))? "1":"0");
		ret += " B:" + ((isDown(id, ControllerButtons.BUTB))? "1":"0");
		ret += " L: " + ((isDown(id, ControllerButtons.LEFT))? "1":"0");
		ret += " R:" + ((isDown(id, ControllerButtons.RIGHT))? "1":"0");
		ret += " U:" + ((isDown(id, ControllerButtons.UP))? "1":"0");
		ret += " D:" + ((isDown(id, ControllerButtons.DOWN))? "1":"0");
		ret += " LT:" + ((isDown(id, ControllerButtons.LEFTTOP))? "1":"0");
		ret += " RT:" + ((isDown(id, ControllerButtons.RIGHTTOP))? "1":"0");
		ret += " LAS:" + ((isDown(id, ControllerButtons.LAS_BUTTON))? "1":"0");
		ret += " RAS:" + ((isDown(id, ControllerButtons.RAS_BUTTON))? "1":"0");
		ret += " Pause:" + ((isDown(id, ControllerButtons.PAUSE))? "1":"0");
		
		ret	+= "\n";
		
		
		ret += "LX:" + getAnalog(id, ControllerAnalogs.LEFTX).ToString();
		ret += " LY:" + getAnalog(id, ControllerAnalogs.LEFTY).ToString();
		ret += " RX:" + getAnalog(id, ControllerAnalogs.RIGHTX).ToString();
		ret += " RY:" + getAnalog(id, ControllerAnalogs.RIGHTY).ToString();
		ret += " LTRIG:" + getAnalog(id, ControllerAnalogs.LEFTTRIGGER).ToString();
		ret += " RTRIG:" + getAnalog(id, ControllerAnalogs.RIGHTTRIGGER).ToString();
		
		ret += "\n\n";
		return ret;
	}
	
	private string DebugPadUnknown(int id){
		// Shows raw buttons 0 to 19 and axes X, Y and 3rd to 13th of the 1-based joystick, before
		// any layout is applied; each axis name must exist in the Input Manager.
		string controller = (id+1).ToString();
		
		
		string ret = " ";
		//butts
		ret += " but0:" 	+ ((Input.GetButton ("joystick "+controller+" button 0"))? "1":"0");
		ret += " but1:" 	+ ((Input.GetButton ("joystick "+controller+" button 1"))? "1":"0");
		ret += " but2:" 	+ ((Input.GetButton ("joystick "+controller+" button 2"))? "1":"0");
		ret += " but3:" 	+ ((Input.GetButton ("joystick "+controller+" button 3"))? "1":"0");
		ret += " but4:" 	+ ((Input.GetButton ("joystick "+controller+" button 4"))? "1":"0");
		ret += " but5:" 	+ ((Input.GetButton ("joystick "+controller+" button 5"))? "1":"0");
		ret += " but6:" 	+ ((Input.GetButton ("joystick "+controller+" button 6"))? "1":"0");
		ret += " but7:" 	+ ((Input.GetButton ("joystick "+controller+" button 7"))? "1":"0");
		ret += " but8:" 	+ ((Input.GetButton ("joystick "+controller+" button 8"))? "1":"0");
		ret += " but9:" 	+ ((Input.GetButton ("joystick "+controller+" button 9"))? "1":"0");
		
		ret += " but10:" 	+ ((Input.GetButton ("joystick "+controller+" button 10"))? "1":"0");
		ret += " but11:" 	+ ((Input.GetButton ("joystick "+controller+" button 11"))? "1":"0");
		ret += " but12:" 	+ ((Input.GetButton ("joystick "+controller+" button 12"))? "1":"0");
		ret += " but13:" 	+ ((Input.GetButton ("joystick "+controller+" button 13"))? "1":"0");
		ret += " but14:" 	+ ((Input.GetButton ("joystick "+controller+" button 14"))? "1":"0");
		ret += " but15:" 	+ ((Input.GetButton ("joystick "+controller+" button 15"))? "1":"0");
		ret += " but16:" 	+ ((Input.GetButton ("joystick "+controller+" button 16"))? "1":"0");
		ret += " but17:" 	+ ((Input.GetButton ("joystick "+controller+" button 17"))? "1":"0");
		ret += " but18:" 	+ ((Input.GetButton ("joystick "+controller+" button 18"))? "1":"0");
		ret += " but19:" 	+ ((Input.GetButton ("joystick "+controller+" button 19"))? "1":"0");
		
		ret	+= "\n";
		
		//axis
		ret += " X axis:" 	+ Input.GetAxis(""+controller+"_X axis");
		ret += " Y axis:" 	+ Input.GetAxis(""+controller+"_Y axis");
		
		ret += " 3rd axis:" 	+ Input.GetAxis(""+controller+"_3rd axis");
		ret += " 4th axis:" 	+ Input.GetAxis(""+controller+"_4th axis");
		ret += " 5th axis:" 	+ Input.GetAxis(""+controller+"_5th axis");
		ret += " 6th axis:" 	+ Input.GetAxis(""+controller+"_6th axis");
		ret += " 7th axis:" 	+ Input.GetAxis(""+controller+"_7th axis");
		ret += " 8th axis:" 	+ Input.GetAxis(""+controller+"_8th axis");
		ret += " 9th axis:" 	+ Input.GetAxis(""+controller+"_9th axis");
		ret += "10th axis:" 	+ Input.GetAxis(""+controller+"_10th axis");
		ret += "11th axis:" 	+ Input.GetAxis(""+controller+"_11th axis");
		ret += "12th axis:" 	+ Input.GetAxis(""+controller+"_12th axis");
		ret += "13th axis:" 	+ Input.GetAxis(""+controller+"_13th axis");
		
		ret += "\n\n";
		return ret;
	}
	
	void OnGUI(){
	}
	

	/**
	 * <summary>
	 * Is any pad button down
	 * </summary>
	 * <param name='id'>
	 * Pad identifier
	 * </param>
	 * <param name='b'>
	 * Button value
	 * </param>
	 * 
	 * <returns>
	 * <c>true</c> if this instance is down; otherwise, <c>false</c>.
	 * </returns>
	 */
	public bool isDown(int id, ControllerButtons b){
		// Any button value not listed returns false; id must be below 3.
		switch(b){
		case ControllerButtons.LAS_BUTTON: 		return mPadData[id].leftAsDown; 
		case ControllerButtons.RAS_BUTTON: 		return mPadData[id].rightAsDown; 
		case ControllerButtons.BUTX: 			return mPadData[id].butX; 
		case ControllerButtons.BUTY: 			return mPadData[id].butY; 
		case ControllerButtons.BUTA: 			return mPadData[id].butA; 
		case ControllerButtons.BUTB: 			return mPadData[id].butB; 
		case ControllerButtons.UP: 				return mPadData[id].up; 
		case ControllerButtons.DOWN: 			return mPadData[id].down; 
		case ControllerButtons.LEFT: 			return mPadData[id].left; 
		case ControllerButtons.RIGHT: 			return mPadData[id].right; 
		case ControllerButtons.LEFTTOP:			return mPadData[id].leftTop; 
		case ControllerButtons.RIGHTTOP:		return mPadData[id].rightTop; 
		case ControllerButtons.PAUSE:			return mPadData[id].pause; 
		default: break;
		};
		return false;
	}
	
	/**
	 * <summary>
	 * Is pad button pressed
	 * </summary>
	 * <param name='id'>
	 * Pad identifier
	 * </param>
	 * <param name='b'>
	 * Button value
	 * </param>
	 * 
	 * <returns>
	 * <c>true</c> if this instance is pressed; otherwise, <c>false</c>.
	 * </returns>
	 */
	public bool isPressed(int id, ControllerButtons b){
		switch(b){
		// True only on the frame a button goes from up to down, compared against the snapshot
		// taken at the start of Update.
		case ControllerButtons.LAS_BUTTON: 		return (mPadData[id].leftAsDown  && (mPadDataOld[id].leftAsDown == false));  
		case ControllerButtons.RAS_BUTTON: 		return (mPadData[id].rightAsDown && (mPadDataOld[id].rightAsDown == false));
		case ControllerButtons.BUTX: 			return (mPadData[id].butX 		&& (mPadDataOld[id].butX == false)); 
		case ControllerButtons.BUTY: 			return (mPadData[id].butY 		&& (mPadDataOld[id].butY == false)); 
		case ControllerButtons.BUTA: 			return (mPadData[id].butA 		&& (mPadDataOld[id].butA == false)); 
		case ControllerButtons.BUTB: 			return (mPadData[id].butB 		&& (mPadDataOld[id].butB == false)); 
		case ControllerButtons.UP: 				return ((mPadData[id].up 		&& (mPadDataOld[id].up == false))? true : false); 
		case ControllerButtons.DOWN: 			return (mPadData[id].down 		&& (mPadDataOld[id].down == false)); 
		case ControllerButtons.LEFT: 			return ((mPadData[id].left 		&& (mPadDataOld[id].left == false))? true : false); 
		case ControllerButtons.RIGHT: 			return (mPadData[id].right 		&& (mPadDataOld[id].right == false)); 
		case ControllerButtons.LEFTTOP:			return (mPadData[id].leftTop 		&& (mPadDataOld[id].leftTop == false)); 
		case ControllerButtons.RIGHTTOP:		return (mPadData[id].rightTop 		&& (mPadDataOld[id].rightTop == false)); 
		case ControllerButtons.PAUSE:			return (mPadData[id].pause 		&& (mPadDataOld[id].pause == false)); 
		default: break;
		};
		return false;
	}
	
	/**
	 * <summary>
	 * Is pad button released
	 * </summary>
	 * <param name='id'>
	 * Pad identifier
	 * </param>
	 * <param name='b'>
	 * Button value
	 * </param>
	 * 
	 * <returns>
	 * <c>true</c> if this instance is released; otherwise, <c>false</c>.
	 * </returns>
	 */
	public bool isReleased(int id, ControllerButtons b){
		switch(b){
		// True only on the frame a button goes from down to up.
		case ControllerButtons.LAS_BUTTON: 		return (!mPadData[id].leftAsDown  && (mPadDataOld[id].leftAsDown == true));  
		case ControllerButtons.RAS_BUTTON: 		return (!mPadData[id].rightAsDown && (mPadDataOld[id].rightAsDown == true));
		case ControllerButtons.BUTX: 			return (!mPadData[id].butX 		&& (mPadDataOld[id].butX == true)); 
		case ControllerButtons.BUTY: 			return (!mPadData[id].butY 		&& (mPadDataOld[id].butY == true)); 
		case ControllerButtons.BUTA: 			return (!mPadData[id].butA 		&& (mPadDataOld[id].butA == true)); 
		case ControllerButtons.BUTB: 			return (!mPadData[id].butB 		&& (mPadDataOld[id].butB == true)); 
		case ControllerButtons.UP: 				return ((!mPadData[id].up 		&& (mPadDataOld[id].up == true))? true : false); 
		case ControllerButtons.DOWN: 			return (!mPadData[id].down 		&& (mPadDataOld[id].down == true)); 
		case ControllerButtons.LEFT: 			return ((!mPadData[id].left 		&& (mPadDataOld[id].left == true))? true : false); 
		case ControllerButtons.RIGHT: 			return (!mPadData[id].right 		&& (mPadDataOld[id].right == true)); 
		case ControllerButtons.LEFTTOP:			return (!mPadData[id].leftTop 		&& (mPadDataOld[id].leftTop == true)); 
		case ControllerButtons.RIGHTTOP:		return (!mPadData[id].rightTop 		&& (mPadDataOld[id].rightTop == true)); 
		case ControllerButtons.PAUSE:			return (!mPadData[id].pause 		&& (mPadDataOld[id].pause == true)); 
		default: break;
		};
		return false;
	}
	
	/**
	 * <summary>
	 * Get analog value from pad 
	 * </summary>
	 * <param name='id'>
	 * Pad identifier
	 * </param>
	 * <param name='c'>
	 * Pad Analog identifier
	 * </param>
	 * 
	 * <returns>
	 * Analog value on requested position/trigger
	 * </returns>
	 */
	public float getAnalog(int id, ControllerAnalogs c){
		// Returns the stored value for slot id; stick values are already dead-zoned, while trigger
		// values are raw axis readings.
		switch(c){
		case ControllerAnalogs.LEFTX: 				return mPadData[id].leftStickX; 
		case ControllerAnalogs.LEFTY: 				return mPadData[id].leftStickY; 
		case ControllerAnalogs.RIGHTX: 				return mPadData[id].rightStickX; 
		case ControllerAnalogs.RIGHTY: 				return mPadData[id].rightStickY; 
		case ControllerAnalogs.LEFTTRIGGER: 		return mPadData[id].leftTrigger; 
		case ControllerAnalogs.RIGHTTRIGGER: 		return mPadData[id].rightTrigger; 
		default: break;
		}
		return 0.0f;
	}

	/**
	 * <summary>
	 * Is any pad button down
	 * </summary>
	 * <param name='b'>
	 * Button value
	 * </param>
	 * 
	 * <returns>
	 * <c>true</c> if any controller is down; otherwise, <c>false</c>.
	 * </returns>
	 */
	public bool isDown(ControllerButtons b){
		// Checks only active slots, so with no pads attached it returns false.
		for(int id = 0; id < mActivePadCount; id++){
			if(isDown(id, b)){
				return true;
			}
		}
		return false;
	}
	
	/**
	 * <summary>
	 * Is selected pad button pressed
	 * </summary>
	 * <param name='b'>
	 * Button value
	 * </param>
	 * 
	 * <returns>
	 * <c>true</c> if any controller is pressed; otherwise, <c>false</c>.
	 * </returns>
	 */
	public bool isPressed(ControllerButtons b){
		// A fresh press on any active pad makes this true.
		for(int id = 0; id < mActivePadCount; id++){
			if(isPressed(id, b)){
				return true;
			}
		}
		return false;
	}
	
	/**
	 * <summary>
	 * Is selected pad button released
	 * </summary>
	 * <param name='b'>
	 * Button value
	 * </param>
	 * 
	 * <returns>
	 * <c>true</c> if any controller is released; otherwise, <c>false</c>.
	 * </returns>
	 */
	public bool isReleased(ControllerButtons b){
		// A release on any active pad makes this true.
		for(int id = 0; id < mActivePadCount; id++){
			if(isReleased(id, b)){
				return true;
			}
		}
		return false;
	}
	
	/**
	 * <summary>
	 * Get total analog  
	 * </summary>
	 * <param name='c'>
	 * Analog value
	 * </param>
	 * 
	 * <returns>
	 * Total analog value on requested position/trigger
	 * </returns>
	 */
	public float getAnalog(ControllerAnalogs c){
		// Sums the axis over all active pads, then clamps the result to -1..1: 0.7 and 0.6 give
		// 1.3, clamped to 1; 0.4 and -0.3 give 0.1; with no pads the result is 0.
		float ret = 0.0f;
		for(int id = 0; id < mActivePadCount; id++){
			ret += getAnalog(id, c);
		}
		if(ret < -1.0f){
			ret = -1.0f;
		}
		if(ret > 1.0f){
			ret = 1.0f;
		}
		return ret;
	}
}
