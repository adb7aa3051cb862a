/*
 * Lists the files directly inside a folder under Application.dataPath, skips .meta files, and
 * stores each remaining name cut at its first dot in fileNames.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class FileNameGetter : MonoBehaviour
{

    public string filePath;
    public string[] fileNames;

    public void GetFileNames()
    {
        // filePath is appended as it is, so it must begin with a separator; subfolders are not
        // searched.
        string[] fileUrls = Directory.GetFiles(Application.dataPath + filePath);
        List<string> allFileName = new List<string>();
        foreach (string fileUrl in fileUrls)
        {
            string fileName = Path.GetFileName(fileUrl);
            // Any name containing .meta anywhere is skipped, not only names ending in it.
            if (fileName.Contains(".meta"))
            {
                continue;
            }
            else
            {
                // Only the part before the first dot is kept: hero.icon.png becomes hero.
                string[] separateName = fileName.Split('.');
                allFileName.Add(separateName[0]);
            }
        }
        fileNames = allFileName.ToArray();
        allFileName.Clear();
        allFileName = null;
    }
}
