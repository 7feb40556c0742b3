// Stand-in for the maker's framework types QuaneniaSoftware.WinUICore.Commands.Command, ICommandTarget, CommandEventArgs,
// CommandEventHandler, KeyBinding, CommandLink and CommandLinkCollection, not in the tree; written from their callers in 001.
using System;
using System.Collections;
using System.Windows.Forms;
using InputModifierKeys = QuaneniaSoftware.WinUICore.Input.ModifierKeys;

namespace QuaneniaSoftware.WinUICore.Commands
{
	/// <summary>
	/// Base of the commands.
	/// </summary>
	[Serializable]
	public abstract class Command
	{
	}

	/// <summary>
	/// Something that carries out commands.
	/// </summary>
	public interface ICommandTarget
	{
		bool RaiseCommand(Command command);
	}

	public class CommandEventArgs : EventArgs
	{
		private Command command;

		public CommandEventArgs(Command command)
		{
			this.command = command;
		}

		public Command Command
		{
			get { return this.command; }
		}
	}

	public delegate void CommandEventHandler(object sender, CommandEventArgs e);

	/// <summary>
	/// A key with the set of modifier combinations it may be pressed with.
	/// </summary>
	public class KeyBinding
	{
		private InputModifierKeys modifiers;
		private Keys key;

		public KeyBinding(InputModifierKeys modifiers, Keys key)
		{
			this.modifiers = modifiers;
			this.key = key;
		}

		public InputModifierKeys Modifiers
		{
			get { return this.modifiers; }
		}

		public Keys Key
		{
			get { return this.key; }
		}

		/// <summary>
		/// Returns whether a key with its modifiers (as in <see cref="KeyEventArgs.KeyData"/>) matches the binding.
		/// </summary>
		public bool Matches(Keys keyData)
		{
			return (keyData & Keys.KeyCode) == this.key && (CommandLinkCollection.ToModifierKeys(keyData) & this.modifiers) != 0;
		}
	}

	/// <summary>
	/// A command with the key that invokes it.
	/// </summary>
	public class CommandLink
	{
		private Command command;
		private KeyBinding keyBinding;

		public CommandLink(Command command, KeyBinding keyBinding)
		{
			this.command = command;
			this.keyBinding = keyBinding;
		}

		public Command Command
		{
			get { return this.command; }
		}

		public KeyBinding KeyBinding
		{
			get { return this.keyBinding; }
		}
	}

	/// <summary>
	/// The command links of a control, found by key.
	/// </summary>
	public class CommandLinkCollection : CollectionBase
	{
		public CommandLink this[int index]
		{
			get { return (CommandLink)this.List[index]; }
		}

		public int Add(CommandLink link)
		{
			return this.List.Add(link);
		}

		public void AddRange(CommandLink[] links)
		{
			foreach (CommandLink link in links)
				this.Add(link);
		}

		/// <summary>
		/// Returns the links whose key binding matches a key with its modifiers, in the order of the collection.
		/// </summary>
		public CommandLink[] GetApplicableCommandLinks(Keys keyData)
		{
			ArrayList links = new ArrayList();
			foreach (CommandLink link in this.List)
			{
				if (link.KeyBinding != null && link.KeyBinding.Matches(keyData))
					links.Add(link);
			}
			return (CommandLink[])links.ToArray(typeof(CommandLink));
		}

		/// <summary>
		/// Returns the combination of the modifier keys pressed now.
		/// </summary>
		public static InputModifierKeys GetCurrentModifierKeys()
		{
			return ToModifierKeys(Control.ModifierKeys);
		}

		internal static InputModifierKeys ToModifierKeys(Keys keys)
		{
			bool shift = (keys & Keys.Shift) != 0, control = (keys & Keys.Control) != 0, alt = (keys & Keys.Alt) != 0;
			if (control && alt && shift)
				return InputModifierKeys.ControlAltShift;
			if (control && alt)
				return InputModifierKeys.ControlAlt;
			if (control && shift)
				return InputModifierKeys.ControlShift;
			if (alt && shift)
				return InputModifierKeys.AltShift;
			if (control)
				return InputModifierKeys.Control;
			if (alt)
				return InputModifierKeys.Alt;
			return shift ? InputModifierKeys.Shift : InputModifierKeys.None;
		}
	}
}
