using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Globalization;

[RequireComponent(typeof(Text))]
public class _3DigitSeperator : MonoBehaviour 
{
	private Text _text;
	private NumberFormatInfo nfi;

	void Start ()
	{
		_text = GetComponent<Text>();
		// Rewrites the label once a second, starting immediately, so text set elsewhere is
		// reformatted within a second.
		InvokeRepeating("FixSeperator" , 0.0f, 1.0f);
		nfi = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
		nfi.NumberGroupSeparator = " ";
	}

	void Update () 
	{
		
	}
	void FixSeperator ()
	{
		_text.text = ToFormattedThousands2(_text.text);
	}
	public static string ToFormattedThousands (string number)
	{
		int n = 0;
		if (int.TryParse(number, out n))
		{
		     // "N0" uses the current culture's group separator, e.g. 1234567 gives "1,234,567"
		     // under the invariant culture.
		     return n.ToString ("N0");
		}
		return number;
	}
	/// <param name="number">Number.</param>
	public static string ToFormattedThousands2 (string number)
	{
		int n = 0;
		if (int.TryParse(number, out n))
		{
			// check if allready contains
			if(number.Contains(","))
			{
				return number;
			}
			StringBuilder sb = new StringBuilder();
			string tmpnum = number;
			// Takes three digits at a time from the right, e.g. "1234567" becomes "1 , 234 , 567";
			// a minus sign is not a digit. Formatted output no longer parses as an int, so a later
			// pass leaves it unchanged.
			while(tmpnum.TrimStart('-').Length >= 4)
			{				
				sb.Insert(0, " , " + tmpnum.Substring(tmpnum.Length - 3, 3));
				tmpnum = tmpnum.Substring(0, tmpnum.Length - 3);
			}			
			sb.Insert(0, tmpnum);
			return sb.ToString();
		}
		return number;
	}
}
