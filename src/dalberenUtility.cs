/*
 * Formats and compares times held as float seconds by truncating them to whole milliseconds and
 * splitting them into minutes, seconds and hundredths, and provides quadratic easing helpers.
 * CompareDisplayTimes and CalculateDisplayHundredths apply the same truncation, so times that
 * print alike compare equal.
 */
using UnityEngine;
using System;

public class dalberenUtility
{
	public dalberenUtility()
	{
	}

	public static string timeToString(float time)
	{
		// Truncates, so 75.678 becomes 75678 ms, giving hundredths 67, seconds 15, minutes 1 and
		// the text 01"15'67.
		int totalTime = (int)(time * 1000.0f);
		int hundreth = (totalTime % 1000)/10;
		int seconds = (totalTime / 1000)%60;
		int minutes = (totalTime / 1000)/60;
		// Minutes stop at 99 while seconds keep wrapping, so 6000 s prints 99"00'00.
		minutes = Mathf.Clamp(minutes, 0, 99);

		string timeString = String.Format("{0:00}\"{1:00}'{2:00}", minutes, seconds, hundreth);

		return timeString;
	}

	public static string timeToStringLong(float time)
	{
		int totalTime = (int)(time * 1000.0f);
		// Whole hours are removed first so the minutes that follow stay within one hour.
		int hours = totalTime / (1000 * 60 * 60);
		totalTime = totalTime % (1000 * 60 * 60);
		int hundreth = (totalTime % 1000)/10;
		int seconds = (totalTime / 1000)%60;
		int minutes = (totalTime / 1000)/60;
		minutes = Mathf.Clamp(minutes, 0, 99);

		string timeString = String.Format("{0}hrs {1:00}\"{2:00}'{3:00}", hours, minutes, seconds, hundreth);

		return timeString;
	}

	public static string hundredthsToString(int totalHundredths)
	{
		// Converted to milliseconds so the same split as timeToString applies.
		int totalTime = totalHundredths * 10;
		int hundreth = (totalTime % 1000)/10;
		int seconds = (totalTime / 1000)%60;
		int minutes = (totalTime / 1000)/60;
		minutes = Mathf.Clamp(minutes, 0, 99);

		string timeString = String.Format("{0:00}\"{1:00}'{2:00}", minutes, seconds, hundreth);

		return timeString;
	}

	public static float easeIn(float time, float start, float end, float duration) 
	{
		float change = end - start;
		time = Mathf.Clamp(time, 0.0f, duration);
		// t runs from 0 to 1; change*t² starts slowly and reaches end at t=1.
		float t = time / duration;
		return change * t * t + start;
	}
	
	public static float easeOut(float time, float start, float end, float duration) 
	{
		float change = end - start;
		time = Mathf.Clamp(time, 0.0f, duration);
		float retVal = -change;
		time = time/duration;
		// Equivalent to change*(2t-t²), fast at first: at t=0.5 it has covered 0.75 of the change.
		return retVal * time*(time-2) + start;
	}

	public static int CompareDisplayTimes(float time1, float time2)
	{
		int totalTime1 = (int)(time1 * 1000.0f);
		int hundreth1 = (totalTime1 % 1000)/10;
		int seconds1 = (totalTime1 / 1000)%60;
		// Minutes wrap at 100 here, so 100 minutes counts as 0.
		int minutes1 = (totalTime1 / 1000/ 60) % 100;
		minutes1 = Mathf.Clamp(minutes1, 0, 99);
		
		int totalTime2 = (int)(time2 * 1000.0f);
		int hundreth2 = (totalTime2 % 1000)/10;
		int seconds2 = (totalTime2 / 1000)%60;
		int minutes2 = (totalTime2 / 1000/ 60) % 100;
		minutes2 = Mathf.Clamp(minutes2, 0, 99);

		int time1Comp = hundreth1 + seconds1 * 100 + minutes1 * 60 * 100;
		int time2Comp = hundreth2 + seconds2 * 100 + minutes2 * 60 * 100;

		// Negative when time1 displays smaller, zero when both display the same.
		return time1Comp - time2Comp;
	}
	
	public static int CalculateDisplayHundredths(float time1)
	{
		int totalTime1 = (int)(time1 * 1000.0f);
		int hundreth1 = (totalTime1 % 1000)/10;
		int seconds1 = (totalTime1 / 1000)%60;
		int minutes1 = (totalTime1 / 1000/ 60) % 100;
		minutes1 = Mathf.Clamp(minutes1, 0, 99);
		
		return hundreth1 + seconds1 * 100 + minutes1 * 60 * 100;
	}
}
