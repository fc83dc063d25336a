/*
 * Adds a Between extension that returns the text between the first findfrom and the findto that
 * follows it.
 */
using UnityEngine;
using System;

public static class StringExtension {

	public static string Between( this string src, string findfrom, string findto ) {
		int index_a = src.IndexOf( findfrom );
		// For example, "a[b]c" gives 1 and 3, so the result is "b"; a missing marker gives an
		// empty string.
		int index_b = ( index_a < 0 ) ? -1 : src.IndexOf( findto, (index_a +findfrom.Length) );

		if ( index_a < 0 || index_b < 0 ) {
			return string.Empty;
		}

		string result = src.Substring( index_a+findfrom.Length , (index_b-index_a-findfrom.Length) );

		return result;
	}

}
