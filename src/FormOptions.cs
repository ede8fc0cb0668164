/*
 * Options dialog that shows five on/off settings and stores each as 1 or 0 under
 * Software\ExifChanger in the current user's registry hive. On Load it reads each value,
 * unchecking a box only when the stored value is below 1, then swaps in Russian texts when the
 * language number is nonzero. The OK click handler writes all five back, while Cancel closes
 * without writing. Registry names differ from control names: DTCreated belongs to the DateTime
 * box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Flobbster.Windows.Forms;

namespace ExifDataChanger
{
	public class FormOptions : System.Windows.Forms.Form
	{
      private ButtonXP buttonOK;
      private ButtonXP buttonCancel;
      private System.Windows.Forms.Label labelInfo1;
      private System.Windows.Forms.Label labelInfo2;
      private System.Windows.Forms.CheckBox checkBoxDateTime;
      private System.Windows.Forms.CheckBox checkBoxDateTimeOriginal;
      private System.Windows.Forms.CheckBox checkBoxDateTimeDigitized;
      private System.Windows.Forms.GroupBox groupBoxLine;
      private System.Windows.Forms.CheckBox checkBoxBackups;
      private System.Windows.Forms.CheckBox checkBoxFileDate;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      /// <summary>
      /// Zero keeps the English designer texts; any other value selects the Russian texts in
      /// OnLoad.
      /// </summary>
      int m_nLanguage;

      public FormOptions(int nLanguage)
      {
         //
         // Required for Windows Form Designer support
         //
         m_nLanguage = nLanguage;
         InitializeComponent();
         // Set after InitializeComponent, which resets both buttons to DialogResult.None; these
         // make OK and Cancel close the modal dialog with their result.
         buttonOK.DialogResult = DialogResult.OK;
         buttonCancel.DialogResult = DialogResult.Cancel;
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
         this.buttonCancel = new ButtonXP();
         this.labelInfo1 = new System.Windows.Forms.Label();
         this.labelInfo2 = new System.Windows.Forms.Label();
         this.checkBoxDateTime = new System.Windows.Forms.CheckBox();
         this.checkBoxDateTimeOriginal = new System.Windows.Forms.CheckBox();
         this.checkBoxDateTimeDigitized = new System.Windows.Forms.CheckBox();
         this.groupBoxLine = new System.Windows.Forms.GroupBox();
         this.checkBoxBackups = new System.Windows.Forms.CheckBox();
         this.checkBoxFileDate = new System.Windows.Forms.CheckBox();
         this.SuspendLayout();
         // 
         // buttonOK
         // 
         this.buttonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(218)), ((System.Byte)(215)), ((System.Byte)(207)));
         this.buttonOK.DefaultScheme = true;
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.None;
         this.buttonOK.Hint = "";
         this.buttonOK.Location = new System.Drawing.Point(68, 206);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Scheme = ButtonXP.Schemes.Blue;
         this.buttonOK.Size = new System.Drawing.Size(80, 24);
         this.buttonOK.TabIndex = 0;
         this.buttonOK.Text = "OK";
         this.buttonOK.Click += new System.EventHandler(this.OnOK);
         // 
         // buttonCancel
         // 
         this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(218)), ((System.Byte)(215)), ((System.Byte)(207)));
         this.buttonCancel.DefaultScheme = true;
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.None;
         this.buttonCancel.Hint = "";
         this.buttonCancel.Location = new System.Drawing.Point(152, 206);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Scheme = ButtonXP.Schemes.Blue;
         this.buttonCancel.Size = new System.Drawing.Size(80, 24);
         this.buttonCancel.TabIndex = 1;
         this.buttonCancel.Text = "Cancel";
         // 
         // labelInfo1
         // 
         this.labelInfo1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
         this.labelInfo1.Location = new System.Drawing.Point(9, 15);
         this.labelInfo1.Name = "labelInfo1";
         this.labelInfo1.Size = new System.Drawing.Size(222, 16);
         this.labelInfo1.TabIndex = 2;
         this.labelInfo1.Text = "Select options below you want to change";
         // 
         // labelInfo2
         // 
         this.labelInfo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
         this.labelInfo2.Location = new System.Drawing.Point(9, 33);
         this.labelInfo2.Name = "labelInfo2";
         this.labelInfo2.Size = new System.Drawing.Size(184, 16);
         this.labelInfo2.TabIndex = 3;
         this.labelInfo2.Text = "using this program";
         // 
         // checkBoxDateTime
         // 
         this.checkBoxDateTime.Checked = true;
         this.checkBoxDateTime.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxDateTime.Location = new System.Drawing.Point(20, 65);
         this.checkBoxDateTime.Name = "checkBoxDateTime";
         this.checkBoxDateTime.Size = new System.Drawing.Size(200, 16);
         this.checkBoxDateTime.TabIndex = 4;
         this.checkBoxDateTime.Text = "Change DateTime value";
         // 
         // checkBoxDateTimeOriginal
         // 
         this.checkBoxDateTimeOriginal.Checked = true;
         this.checkBoxDateTimeOriginal.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxDateTimeOriginal.Location = new System.Drawing.Point(20, 89);
         this.checkBoxDateTimeOriginal.Name = "checkBoxDateTimeOriginal";
         this.checkBoxDateTimeOriginal.Size = new System.Drawing.Size(200, 16);
         this.checkBoxDateTimeOriginal.TabIndex = 5;
         this.checkBoxDateTimeOriginal.Text = "Change DateTimeOriginal value";
         // 
         // checkBoxDateTimeDigitized
         // 
         this.checkBoxDateTimeDigitized.Checked = true;
         this.checkBoxDateTimeDigitized.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxDateTimeDigitized.Location = new System.Drawing.Point(20, 113);
         this.checkBoxDateTimeDigitized.Name = "checkBoxDateTimeDigitized";
         this.checkBoxDateTimeDigitized.Size = new System.Drawing.Size(200, 16);
         this.checkBoxDateTimeDigitized.TabIndex = 6;
         this.checkBoxDateTimeDigitized.Text = "Change DateTimeDigitized value";
         // 
         // groupBoxLine
         // 
         this.groupBoxLine.Location = new System.Drawing.Point(8, 195);
         this.groupBoxLine.Name = "groupBoxLine";
         this.groupBoxLine.Size = new System.Drawing.Size(224, 3);
         this.groupBoxLine.TabIndex = 7;
         this.groupBoxLine.TabStop = false;
         // 
         // checkBoxBackups
         // 
         this.checkBoxBackups.Checked = true;
         this.checkBoxBackups.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxBackups.Location = new System.Drawing.Point(20, 169);
         this.checkBoxBackups.Name = "checkBoxBackups";
         this.checkBoxBackups.Size = new System.Drawing.Size(200, 16);
         this.checkBoxBackups.TabIndex = 8;
         this.checkBoxBackups.Text = "Create Picture Backups";
         // 
         // checkBoxFileDate
         // 
         this.checkBoxFileDate.Checked = true;
         this.checkBoxFileDate.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxFileDate.Location = new System.Drawing.Point(20, 137);
         this.checkBoxFileDate.Name = "checkBoxFileDate";
         this.checkBoxFileDate.Size = new System.Drawing.Size(200, 16);
         this.checkBoxFileDate.TabIndex = 9;
         this.checkBoxFileDate.Text = "Update File Date value";
         // 
         // FormOptions
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(240, 239);
         this.ControlBox = false;
         this.Controls.Add(this.checkBoxFileDate);
         this.Controls.Add(this.checkBoxBackups);
         this.Controls.Add(this.groupBoxLine);
         this.Controls.Add(this.checkBoxDateTimeDigitized);
         this.Controls.Add(this.checkBoxDateTimeOriginal);
         this.Controls.Add(this.checkBoxDateTime);
         this.Controls.Add(this.labelInfo2);
         this.Controls.Add(this.labelInfo1);
         this.Controls.Add(this.buttonCancel);
         this.Controls.Add(this.buttonOK);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FormOptions";
         this.Opacity = 0.9;
         this.ShowInTaskbar = false;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = " Options";
         this.TopMost = true;
         this.Load += new System.EventHandler(this.OnLoad);
         this.ResumeLayout(false);

      }
      #endregion

      private void OnLoad(object sender, System.EventArgs e)
      {
         // Opened read-only; if the key does not exist yet nothing is read and every box keeps its
         // designer default of checked.
         RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\ExifChanger");
         if (key != null)
         {
            int nValue = 0;
            // A missing value defaults to 1, so the box stays checked; only 0 or a negative number
            // unchecks it, and 2 would still count as checked. The cast throws if the value was
            // stored as a non-integer type such as a string.
            nValue = (int)key.GetValue("DTCreated", 1);
            if (nValue < 1)
               checkBoxDateTime.Checked = false;

            nValue = (int)key.GetValue("DTDigitized", 1);
            if (nValue < 1)
               checkBoxDateTimeDigitized.Checked = false;

            nValue = (int)key.GetValue("DTOriginal", 1);
            if (nValue < 1)
               checkBoxDateTimeOriginal.Checked = false;

            nValue = (int)key.GetValue("FileDate", 1);
            if (nValue < 1)
               checkBoxFileDate.Checked = false;

            nValue = (int)key.GetValue("Backups", 1);
            if (nValue < 1)
               checkBoxBackups.Checked = false;

            key.Close();
         }

         // Runs after the registry values are read; only texts change, so checked states are
         // unaffected.
         if (m_nLanguage != 0)
         {
            this.Text = " Опции";
            labelInfo1.Text = "Выберите опции работы программы ";
            labelInfo2.Text = "";
            checkBoxDateTime.Text = "Изменять DateTime";
            checkBoxDateTimeOriginal.Text = "Изменять DateTimeOriginal";
            checkBoxDateTimeDigitized.Text = "Изменять DateTimeDigitized";
            checkBoxFileDate.Text = "Обновлять дату/время файла";
            checkBoxBackups.Text = "Делать резервные копии";
         }
      }

      private void OnOK(object sender, System.EventArgs e)
      {
         // CreateSubKey opens the key for writing and creates it on the first save.
         RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\ExifChanger");
         if (key != null)
         {
            // Each box is stored as exactly 1 when checked and 0 otherwise, which matches the
            // below-1 test used when loading.
            int nValue = 0;
            if (checkBoxDateTime.Checked)
               nValue = 1;
            key.SetValue("DTCreated", nValue);

            nValue = 0;
            if (checkBoxDateTimeDigitized.Checked)
               nValue = 1;
            key.SetValue("DTDigitized", nValue);

            nValue = 0;
            if (checkBoxDateTimeOriginal.Checked)
               nValue = 1;
            key.SetValue("DTOriginal", nValue);

            nValue = 0;
            if (checkBoxFileDate.Checked)
               nValue = 1;
            key.SetValue("FileDate", nValue);

            nValue = 0;
            if (checkBoxBackups.Checked)
               nValue = 1;
            key.SetValue("Backups", nValue);

            key.Close();
         }
      }
	}
}
