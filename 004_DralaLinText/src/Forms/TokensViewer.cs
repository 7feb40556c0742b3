/*
 * Lists a Tokens collection in a details ListView, one row per token with its text, start and end
 * positions, type, state and an icon, and keeps each Token in the row's Tag. Choosing exactly one
 * row raises OnSelect with that Token.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DralaLin.Text.Parse;

namespace DralaLin.Text.Forms
{
	public class TokensViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;

		private Tokens tokens;

		/// <summary>
		/// Without a collection the list stays empty, since only the other constructor calls
		/// LoadItems.
		/// </summary>
		public TokensViewer()
		{
			InitializeComponent();
			tokens = new Tokens();
		}

		public TokensViewer(Tokens tokens) : this()
		{
			this.tokens = tokens;
			LoadItems();
		}

		private void LoadItems()
		{
			listView1.Items.Clear();
			foreach(Token token in tokens)
			{
				// The first column is Text, so the other values are added as subitems in Start,
				// End, Type, State order to match the headers.
				ListViewItem li = new ListViewItem(GetText(token.Text), GetIcon(token));
				li.SubItems.Add(token.StartPosition.ToString());
				li.SubItems.Add(token.EndPosition.ToString());
				li.SubItems.Add(token.TokenType.ToString());
				li.SubItems.Add(token.TokenState.ToString());
				li.Tag = token;
				listView1.Items.Add(li);
			}
		}

		/// <summary>
		/// Makes invisible characters readable, so "a b\r\n" shows as a[SPACE]b\r\n.
		/// </summary>
		private string GetText(string txt)
		{
			txt = txt.Replace("\r", @"\r");
			txt = txt.Replace("\n", @"\n");
			txt = txt.Replace("\t", @"\t");
			txt = txt.Replace(" ", "[SPACE]");
			return txt;
		}

		/// <summary>
		/// Returns an index into imageList1: comment-state tokens always get 1 whatever their type,
		/// and unlisted types get 0.
		/// </summary>
		private int GetIcon(Token t)
		{
			if (t.TokenState == TokenState.Comment)
				return 1;
			else
			{
				switch (t.TokenType)
				{
					case TokenType.Empty: return 2; 
					case TokenType.Number: return 3; 
					case TokenType.Symbol: return 4; 
					case TokenType.Word: return 5; 
					case TokenType.Whitespace: return 6;
					default: return 0;
				}
			}
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TokensViewer));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader5,
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3,
																						this.columnHeader4});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listView1.FullRowSelect = true;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(344, 233);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Start";
			this.columnHeader1.Width = 38;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "End";
			this.columnHeader2.Width = 38;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Type";
			this.columnHeader3.Width = 75;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "State";
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Text";
			this.columnHeader5.Width = 112;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TokensViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 233);
			this.Controls.Add(this.listView1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Results";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Token Viewer";
			this.ResumeLayout(false);

		}
		#endregion
		private SelectionHandler selectHandler;

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Nothing fires when several rows or none are selected; Tag is read back with as, so a
			// non-Token tag yields null.
			if (this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count == 1)
			{
				Token t = listView1.SelectedItems[0].Tag as Token;
				if (selectHandler != null)
					selectHandler(t);
			}
		}

		public event SelectionHandler OnSelect 
		{
			add { lock (this) selectHandler += value; }
			remove { lock (this) selectHandler -= value; }
		}
	}
}
