/*
 * Holds one static flag, read and set through IsIphone.
 */
using UnityEngine;

public class PublicVersion{
	static bool booIsIphone = false;
	public static bool IsIphone{
		
	get{
		return booIsIphone;
	}
	set{
		booIsIphone = value;
	}
	
	}
}
