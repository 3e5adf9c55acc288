/*
 * A modal window whose only control is a docked GMarkupLabel filling the client area inside a
 * 10-pixel padding. Callers configure that label through the Label property before showing the
 * window. Clicking an anchor in the rendered markup opens a message box with the anchor's text and
 * href.
 */
using System.Drawing;
using System.Windows.Forms;

using GFramework;
using GFramework.View.Text;
using GFramework.WinForm;

namespace GFrameworkTest
{
	public class MarkupLabelTest : Form
	{
		private GMarkupLabel gMarkupLabel1;
		private System.ComponentModel.IContainer components = null;

		public MarkupLabelTest()
		{
			InitializeComponent();
			gMarkupLabel1.AnchorClicked += new GEventHandler(MarkupLabel1_AnchorClicked);
		}

		private void MarkupLabel1_AnchorClicked(GEventArgs args)
		{
			// The cast expects AnchorClicked events to carry GAnchorClickEventData.
			GAnchorClickEventData AnchorData = (GAnchorClickEventData)args.Data;
			MessageBox.Show("Anchor '" + AnchorData.Text + "' clicked.\r\nHref: " + AnchorData.Href);
		}

		public GMarkupLabel Label
		{
			get
			{
				return gMarkupLabel1;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.gMarkupLabel1 = new GFramework.WinForm.GMarkupLabel();
			this.SuspendLayout();
			// 
			// gMarkupLabel1
			// 
			this.gMarkupLabel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.gMarkupLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gMarkupLabel1.Location = new System.Drawing.Point(10, 10);
			this.gMarkupLabel1.Name = "gMarkupLabel1";
			this.gMarkupLabel1.Size = new System.Drawing.Size(464, 223);
			this.gMarkupLabel1.TabIndex = 0;
			// 
			// MarkupLabelTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 243);
			this.Controls.Add(this.gMarkupLabel1);
			this.Name = "MarkupLabelTest";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.Text = "MarkupLabelTest";
			this.ResumeLayout(false);
		}
	}
}
