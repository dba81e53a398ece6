/*
 * Logs the digits of a sample string as a number: "String12345String" yields 12345.
 */
using UnityEngine;
using System.Text.RegularExpressions;


public class StringToInt : MonoBehaviour {
	void Start () {
		Debug.Log ("Result to INT: "+convertToInt("String12345String"));
	}
	int convertToInt(string stringContainingNumber){
		string numberString = Regex.Replace(stringContainingNumber, "[^0-9]", string.Empty);
		return System.Convert.ToInt32(numberString);
	}
}
