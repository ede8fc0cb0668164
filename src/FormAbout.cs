/*
 * Shows a fixed-size About dialog, centred on its parent, with the program name, the version and
 * an OK button that closes it. The constructor stores the language before InitializeComponent
 * builds the controls, and OnLoad then fills in the version from the executing assembly. For any
 * nonzero language, OnLoad also replaces the window title and the version prefix with their
 * Cyrillic forms.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Flobbster.Windows.Forms;

namespace ExifDataChanger
{
	public class FormAbout : System.Windows.Forms.Form
	{
      private ButtonXP buttonOK;
      private System.Windows.Forms.Label labelName;
      private System.Windows.Forms.Label labelVersion;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      /// <summary>
      /// Set once in the constructor. 0 keeps the English captions, and any other value selects the
      /// Cyrillic ones in OnLoad.
      /// </summary>
      int m_nLanguage;

      public FormAbout(int nLanguage)
      {
         //
         // Required for Windows Form Designer support
         //
         m_nLanguage = nLanguage;
         InitializeComponent();
         // InitializeComponent sets this to None, so it must be set afterwards. With OK, a click
         // closes a dialog opened by ShowDialog and reports OK, which matters because the control
         // box is hidden.
         buttonOK.DialogResult = DialogResult.OK;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if (components != null) 
               components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.buttonOK = new ButtonXP();
         this.labelName = new System.Windows.Forms.Label();
         this.labelVersion = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // buttonOK
         // 
         this.buttonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(218)), ((System.Byte)(215)), ((System.Byte)(207)));
         this.buttonOK.DefaultScheme = true;
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.None;
         this.buttonOK.Hint = "";
         this.buttonOK.Location = new System.Drawing.Point(80, 80);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Scheme = ButtonXP.Schemes.Blue;
         this.buttonOK.Size = new System.Drawing.Size(80, 24);
         this.buttonOK.TabIndex = 0;
         this.buttonOK.Text = "OK";
         // 
         // labelName
         // 
         this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
         this.labelName.Location = new System.Drawing.Point(9, 15);
         this.labelName.Name = "labelName";
         this.labelName.Size = new System.Drawing.Size(222, 16);
         this.labelName.TabIndex = 1;
         this.labelName.Text = "EXIF Date Changer";
         this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // labelVersion
         // 
         this.labelVersion.Location = new System.Drawing.Point(9, 41);
         this.labelVersion.Name = "labelVersion";
         this.labelVersion.Size = new System.Drawing.Size(222, 16);
         this.labelVersion.TabIndex = 2;
         this.labelVersion.Text = "Version";
         this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // FormAbout
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(240, 113);
         this.ControlBox = false;
         this.Controls.Add(this.labelVersion);
         this.Controls.Add(this.labelName);
         this.Controls.Add(this.buttonOK);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FormAbout";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = " About program";
         this.Load += new System.EventHandler(this.OnLoad);
         this.ResumeLayout(false);

      }
      #endregion

      private void OnLoad(object sender, System.EventArgs e)
      {
         Version version = Assembly.GetExecutingAssembly().GetName().Version;
         labelVersion.Text = "Version " + version.ToString(3);

         // Any nonzero language swaps in the localized captions.
         if (m_nLanguage != 0)
         {
            this.Text = " О программе";
            labelVersion.Text = "Версия " + version.ToString(3);
         }
      }
	}
}
