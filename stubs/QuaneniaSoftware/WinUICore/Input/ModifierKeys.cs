// Stand-in for the maker's framework type QuaneniaSoftware.WinUICore.Input.ModifierKeys, not in the tree; written from its callers in 001.
using System;

namespace QuaneniaSoftware.WinUICore.Input
{
	/// <summary>
	/// Combinations of the modifier keys, each combination its own bit, so that a set of allowed combinations is one value.
	/// <see cref="Macro"/> holds every combination.
	/// </summary>
	[Flags]
	public enum ModifierKeys
	{
		None = 0x01,
		Shift = 0x02,
		Control = 0x04,
		Alt = 0x08,
		ControlShift = 0x10,
		ControlAlt = 0x20,
		AltShift = 0x40,
		ControlAltShift = 0x80,
		Macro = None | Shift | Control | Alt | ControlShift | ControlAlt | AltShift | ControlAltShift
	}
}
