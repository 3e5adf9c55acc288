/*
 * Lets the user type markup text, pick a paragraph alignment from the GFramework.ParagraphAlign
 * values and optionally turn on ClearType, then shows that text in a modal MarkupLabelTest window.
 * The constructor builds the controls, fills the alignment list and seeds the text box with sample
 * markup. The button handler copies those three settings onto the test form's label before showing
 * it.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace GFrameworkTest
{
	public class DemoLaucher : Form
	{
		private Button m_DisplayTextButton;
		private Label label1;
		private TextBox m_MarkupTextBox;
		private Label label2;
		private ComboBox m_ParagraphAlignComboBox;
		private CheckBox checkBox1;
		private System.ComponentModel.IContainer components = null;

		public DemoLaucher()
		{
			InitializeComponent();
			// Must run after InitializeComponent, which creates the combo box; preselecting Left
			// gives the button handler's cast a selection to unbox.
			LoadParagraphAlign();
			m_MarkupTextBox.Text = GetDefaultMarkupText();
		}
		private void LoadParagraphAlign()
		{
			foreach(GFramework.ParagraphAlign AnAlign in Enum.GetValues(typeof(GFramework.ParagraphAlign)))
			{
				m_ParagraphAlignComboBox.Items.Add(AnAlign);
			}
			m_ParagraphAlignComboBox.SelectedItem = GFramework.ParagraphAlign.Left;
		}
		private void DisplayTextButton_Click(object sender, EventArgs e)
		{
			GFramework.ParagraphAlign TheAlign = (GFramework.ParagraphAlign)m_ParagraphAlignComboBox.SelectedItem;
			// The using block disposes the dialog once ShowDialog returns, because a form shown
			// modally is not disposed when it closes.
			using (MarkupLabelTest TheTest = new MarkupLabelTest())
			{
				TheTest.Label.ParagraphAlign = TheAlign;
				// When unchecked, the label keeps its default rendering hint.
				if (checkBox1.Checked)
				{
					TheTest.Label.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				}
				TheTest.Label.Text = m_MarkupTextBox.Text;
				TheTest.ShowDialog();
			}
		}
		private string GetDefaultMarkupText()
		{
			StringBuilder TheBuilder = new StringBuilder();
			TheBuilder.Append("<font size='10' face='Trebuchet MS'>");
			for (int i = 0; i < 1; i++)
			{
				TheBuilder.Append("The <font color='brown' size='15'>GMarkupLabel</font> allows you to display <b>XML-formatted</b> text with ease.");
				TheBuilder.Append("There is also <a href='sample href'>anchor support</a> with hover effect and Click event.");
				TheBuilder.Append(" Some effects like shadow - either <shadow color='silver'><font color='blue'>SOLID</font></shadow>");
				TheBuilder.Append(" or <shadow style='blurred'><font color='brown'><b>BLURRED</b></font></shadow> are also available.");
			}
			TheBuilder.Append("</font>");
			return TheBuilder.ToString();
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
			this.m_MarkupTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_DisplayTextButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.m_ParagraphAlignComboBox = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// m_MarkupTextBox
			// 
			this.m_MarkupTextBox.Location = new System.Drawing.Point(113, 12);
			this.m_MarkupTextBox.Multiline = true;
			this.m_MarkupTextBox.Name = "m_MarkupTextBox";
			this.m_MarkupTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.m_MarkupTextBox.Size = new System.Drawing.Size(303, 108);
			this.m_MarkupTextBox.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "Enter mark-up text:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_DisplayTextButton
			// 
			this.m_DisplayTextButton.Location = new System.Drawing.Point(113, 187);
			this.m_DisplayTextButton.Name = "m_DisplayTextButton";
			this.m_DisplayTextButton.Size = new System.Drawing.Size(93, 23);
			this.m_DisplayTextButton.TabIndex = 2;
			this.m_DisplayTextButton.Text = "Display Text...";
			this.m_DisplayTextButton.UseVisualStyleBackColor = true;
			this.m_DisplayTextButton.Click += new System.EventHandler(this.DisplayTextButton_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 126);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 18);
			this.label2.TabIndex = 3;
			this.label2.Text = "Select Layout:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_ParagraphAlignComboBox
			// 
			this.m_ParagraphAlignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ParagraphAlignComboBox.FormattingEnabled = true;
			this.m_ParagraphAlignComboBox.Location = new System.Drawing.Point(113, 126);
			this.m_ParagraphAlignComboBox.Name = "m_ParagraphAlignComboBox";
			this.m_ParagraphAlignComboBox.Size = new System.Drawing.Size(211, 21);
			this.m_ParagraphAlignComboBox.TabIndex = 4;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(113, 153);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(96, 17);
			this.checkBox1.TabIndex = 5;
			this.checkBox1.Text = "Use ClearType";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// DemoLaucher
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(428, 219);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.m_ParagraphAlignComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_DisplayTextButton);
			this.Controls.Add(this.m_MarkupTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "DemoLaucher";
			this.Text = "GTextView Demo";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
