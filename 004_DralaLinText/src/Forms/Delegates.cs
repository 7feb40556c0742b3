/*
 * Declares callbacks for a chosen TextFind or a selected Token, and an enum choosing regex or
 * plain-string search.
 */
using System;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DralaLin.Text.Parse;

namespace DralaLin.Text.Forms
{
	public delegate void TextFindSelectedHandler(TextFind find);
	public delegate void SelectionHandler(Token t);

	public enum SearchType : byte
	{
		Regex, String
	}

}
