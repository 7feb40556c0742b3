/*
 * Adds a single verb to the designer whose handler fetches the designed component as a
 * SyntaxEditor and shows its about form; because GetSyntaxEditor uses an as-cast, a component of
 * another type yields null.
 */
using System;
using System.ComponentModel.Design;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore.Design;

/// <summary>
/// Provides a design-time interface for the <see cref="T:QuaneniaSoftware.SyntaxEditor.SyntaxEditor" /> control.
/// </summary>
internal class SyntaxEditorDesigner : QuaneniaControlDesignerBase
{
	private void OnAboutEditor(object sender, EventArgs e)
	{
		this.GetSyntaxEditor().ShowAboutForm();
	}

	protected override void InitializeVerbs()
	{
		this.Verbs.Add(new DesignerVerb("DynamicSyntaxEditor.Design.AboutVerb", new EventHandler(this.OnAboutEditor)));
	}

	public SyntaxEditor GetSyntaxEditor()
	{
		return base.Component as SyntaxEditor;
	}
}
