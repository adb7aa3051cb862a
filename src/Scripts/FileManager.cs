/*
 * A single static list of PC objects, shared program-wide and starting empty.
 */
using UnityEngine;

public static class FileManager
{
	public static System.Collections.Generic.List<PC> PCList = new System.Collections.Generic.List<PC>();
}
