using UnityEngine;
using Regex = System.Text.RegularExpressions.Regex;

public class CountryInfo
{
    public string ID;	//Sorting
    public string TW;	//Region + City
    public string CN;	//Region + City
    public string EN;	//Region + City
    public string JP;	//Region + City
}
