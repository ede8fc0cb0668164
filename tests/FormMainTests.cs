/*
 * xUnit tests that drive the main form and its dialogs, one test per job: start-up settings,
 * owner-drawn menus, loading thumbnails, selection, sorting, tag tips, changing, inserting and
 * deleting dates, options, language, the help file, About, status hints, window placement and the
 * thumbnail grid. Each test holds its MainWindow, Pictures or Settings in a using block, so they
 * are disposed when the test ends. Private fields and handlers are reached by their names as
 * strings, so renaming a field or handler in the form breaks every test that names it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ExifDataChanger.Tests
{
   /// <summary>
   /// One test a job, through FormMain as the program joins it.
   /// </summary>
   public class FormMainTests
   {
      /// <summary>
      /// Reads the text of column nColumn from every row, in display order. SubItems[0] is the item
      /// text itself, so column 0 gives the tag names and column 1 their values.
      /// </summary>
      static string[] Rows(ListView listView, int nColumn)
      {
         return listView.Items.Cast<ListViewItem>().Select(item => item.SubItems[nColumn].Text).ToArray();
      }

      /// <summary>
      /// The lambda writes settings before the form is built. Start-up is then expected to read
      /// them: Cyrillic menus for language 1, Left at 40, and file dates off because FileDate is 0.
      /// Backups is not written here, yet it is still expected on.
      /// </summary>
      [Fact]
      public void J1_StartReadsTheSavedSettings()
      {
         using (MainWindow w = new MainWindow(() =>
         {
            Settings.Write("Language", 1);
            Settings.Write("Left", 40);
            Settings.Write("FileDate", 0);
         }))
         {
            Assert.Equal(new[] { "Файл", "Настройки", "Помощь" },
               w.Form.Menu.MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray());
            Assert.True(w.Get<MenuItem>("menuLanguageRussian").Checked);
            Assert.Equal(40, w.Form.Left);
            Assert.False(w.Get<bool>("m_bUpdateFileDate"));
            Assert.True(w.Get<bool>("m_bCreateBackups"));
            Assert.Equal("Ready", w.Get<StatusBarInfoPanel>("statusBarInfoPane").Text);
            Assert.Equal(10, w.Get<ImageList>("menuIcons").Images.Count);
            Assert.NotNull(w.Form.Icon);
         }
      }

      /// <summary>
      /// Paints one item into a 240 x 22 bitmap, the height MenuImage measures for a normal item.
      /// It goes through the item's OnDrawItem, so the DrawItem handler runs. The state is never
      /// Selected, so the background stays the menu colour, and MenuImage greys disabled items by
      /// reading Enabled itself.
      /// </summary>
      static Bitmap DrawMenuItem(MenuItem item)
      {
         Bitmap bmp = new Bitmap(240, 22);
         using (Graphics g = Graphics.FromImage(bmp))
         {
            DrawItemState state = item.Enabled ? DrawItemState.None : DrawItemState.Disabled;
            Priv.Call(item, "OnDrawItem", new DrawItemEventArgs(g, SystemFonts.MenuFont, new Rectangle(0, 0, 240, 22), 0, state));
         }
         return bmp;
      }

      /// <summary>
      /// Counts pixels darker than brightness 0.3 in columns nLeft up to but not including nRight,
      /// over the full height. On the light menu background these are text or glyph pixels.
      /// </summary>
      static int CountTextPixels(Bitmap bmp, int nLeft, int nRight)
      {
         int nCount = 0;
         for (int x = nLeft; x < nRight; x++)
            for (int y = 0; y < bmp.Height; y++)
               if (bmp.GetPixel(x, y).GetBrightness() < 0.3f)
                  nCount++;
         return nCount;
      }

      [Fact]
      public void J1_MenuItemsAreDrawnWithIconCheckShortcutAndGrey()
      {
         using (MainWindow w = new MainWindow())
         {
            // The icon rectangle starts at x 4 and, for a 22-pixel item, at y (22 - 16) / 2 = 3.
            // So pixel (8, 8) of icon 0 must reappear at (4 + 8, 3 + 8) = (12, 11).
            Color colorIcon = ((Bitmap)w.Get<ImageList>("menuIcons").Images[0]).GetPixel(8, 8);
            Bitmap bmpOpen = DrawMenuItem(w.Get<MenuItem>("menuFileOpen"));
            Assert.Equal(colorIcon.ToArgb(), bmpOpen.GetPixel(12, 11).ToArgb());
            // The shortcut is drawn right-aligned in a text rectangle ending 4 pixels before 240,
            // so its dark pixels fall in columns 180 to 240.
            Assert.True(CountTextPixels(bmpOpen, 180, 240) > 0);

            Bitmap bmpOptions = DrawMenuItem(w.Get<MenuItem>("menuOptions"));
            // The caption starts at the text column 26, and with no shortcut the right end stays
            // empty.
            Assert.True(CountTextPixels(bmpOptions, 26, 120) > 0);
            Assert.Equal(0, CountTextPixels(bmpOptions, 180, 240));

            // With no picture selected, Insert is expected to be disabled, so its icon goes
            // through DrawImageDisabled. The test expects a grey there, with R, G and B equal.
            Color colorGrey = DrawMenuItem(w.Get<MenuItem>("menuFileInsert")).GetPixel(12, 11);
            Assert.Equal(colorGrey.R, colorGrey.G);
            Assert.Equal(colorGrey.G, colorGrey.B);

            // English is checked at start, so the check glyph puts dark pixels in the left 24
            // columns. Russian, unchecked and with no icon drawn there, leaves those columns
            // without any.
            Assert.True(CountTextPixels(DrawMenuItem(w.Get<MenuItem>("menuLanguageEnglish")), 0, 24) > 0);
            Assert.Equal(0, CountTextPixels(DrawMenuItem(w.Get<MenuItem>("menuLanguageRussian")), 0, 24));

            MenuItem separator = w.Get<MenuItem>("menuSeparator1");
            using (Graphics g = Graphics.FromImage(bmpOpen))
            {
               // The measured height is expected to come out below 22; MenuImage gives separators
               // 8 instead of the 22 of a text item.
               MeasureItemEventArgs e = new MeasureItemEventArgs(g, 0);
               Priv.Call(separator, "OnMeasureItem", e);
               Assert.True(e.ItemHeight < 22);
            }
         }
      }

      /// <summary>
      /// One of the four files is not a picture and is skipped, so three thumbnails remain, still
      /// in the order opened. The dated picture shows its date on a green backdrop, the undated one
      /// shows its size instead, and zero.jpg gets a red backdrop. After loading, the status is
      /// Ready, the progress bar is back at 0 and the thread field is cleared.
      /// </summary>
      [Fact]
      public void J2_OpenLoadsThePicturesAndSkipsTheRest()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["full.jpg"], pics["notpic.jpg"], pics["nodate.jpg"], pics["zero.jpg"]);

            Assert.Equal(3, w.Thumbs.Controls.Count);
            Assert.Equal(pics["nodate.jpg"], w.Thumb(1).FilePath);
            Label labelDate = Priv.Get<Label>(w.Thumb(0), "labelImageDate");
            Assert.Equal("2004:07:15 10:30:00", labelDate.Text);
            Assert.Equal(Color.FromArgb(128, 250, 128), Priv.Get<PictureBox>(w.Thumb(0), "pictureBox").BackColor);
            Assert.Equal("160 x 120", Priv.Get<Label>(w.Thumb(1), "labelImageDate").Text);
            Assert.Equal(Color.FromArgb(250, 128, 128), Priv.Get<PictureBox>(w.Thumb(2), "pictureBox").BackColor);
            // Side by side where the panel is wide enough, the second one further right.
            Assert.True(w.Thumb(1).Left > w.Thumb(0).Left || w.Thumb(1).Top > w.Thumb(0).Top);

            Assert.Equal("Ready", w.Get<StatusBarInfoPanel>("statusBarInfoPane").Text);
            Assert.Equal(0, w.Get<StatusBarProgressPanel>("statusBarProgressPane").ProgressBar.Value);
            Assert.Null(w.Get<System.Threading.Thread>("m_pConvertThread"));
         }
      }

      [Fact]
      public void J2_ALoadStopsAtItsNextFileWhenANewOneTakesOver()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            // A new Open takes the thread field from the load still running.
            w.Thumbs.ControlAdded += (sender, e) => Priv.Set(w.Form, "m_pConvertThread", null);
            // The load checks the field before each next file and stops once it no longer matches.
            // So after the first thumbnail is added the other two are never loaded.
            w.Open(pics["full.jpg"], pics["nodate.jpg"], pics["zero.jpg"]);

            Assert.Single(w.Thumbs.Controls);
            // Even a load that stops early must put the status back to Ready.
            Assert.Equal("Ready", w.Get<StatusBarInfoPanel>("statusBarInfoPane").Text);
         }
      }

      /// <summary>
      /// The folder name has Cyrillic letters, so the path must reach the tag reader and the
      /// file-date calls unchanged. Select(2) picks full.jpg, the third file opened.
      /// </summary>
      [Fact]
      public void J4_SelectShowsTagsAndFileDatesOfAPathWithCyrillicLetters()
      {
         using (Pictures pics = new Pictures("Фото"))
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["nodate.jpg"], pics["zero.jpg"], pics["full.jpg"]);
            w.Select(2);

            ListView listView = w.Get<ListView>("listView");
            // The row is found by its tag name rather than by position, so the test does not
            // depend on the order in which tags are listed.
            int nRow = Array.IndexOf(Rows(listView, 0), "DateTimeOriginal");
            Assert.Equal("2004:07:15 10:30:00", Rows(listView, 1)[nRow]);
            Assert.Contains("ExposureProg", Rows(listView, 0));
            Label labelCaption = w.Get<Label>("labelPictureCaption");
            Assert.Equal("full.jpg", labelCaption.Text);
            // A dated picture gets a green caption. zero.jpg, selected below, gets a red one.
            Assert.Equal(Color.FromArgb(0, 200, 0), labelCaption.ForeColor);
            Assert.Equal(File.GetLastWriteTime(pics["full.jpg"]).ToString("yyyy:MM:dd HH:mm:ss"),
               w.Get<TextBox>("textLastWrite").Text);
            // Insert and Update are expected to be enabled once a picture is selected.
            Assert.True(w.Get<MenuItem>("menuFileInsert").Enabled);
            Assert.True(w.Get<MenuItem>("menuFileUpdate").Enabled);

            w.Select(1);
            Assert.Equal("zero.jpg", labelCaption.Text);
            Assert.Equal(Color.FromArgb(200, 0, 0), labelCaption.ForeColor);
         }
      }

      /// <summary>
      /// The first header click sorts ascending and the second reverses it. The expected order is
      /// the tag names under a case-insensitive ordinal comparison.
      /// </summary>
      [Fact]
      public void J5_ColumnClickSortsAscendingThenDescending()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["full.jpg"]);
            w.Select(0);
            ListView listView = w.Get<ListView>("listView");
            string[] astrNames = Rows(listView, 0);
            string[] astrAscending = astrNames.OrderBy(s => s, StringComparer.OrdinalIgnoreCase).ToArray();

            Priv.Call(w.Form, "OnColumnClick", listView, new ColumnClickEventArgs(0));
            Assert.Equal(astrAscending, Rows(listView, 0));

            Priv.Call(w.Form, "OnColumnClick", listView, new ColumnClickEventArgs(0));
            Assert.Equal(astrAscending.Reverse().ToArray(), Rows(listView, 0));
         }
      }

      /// <summary>
      /// Clicking the DateTime row opens a single PhotoTips window holding that tag's description.
      /// Clicking the tip closes it, so no PhotoTips window is left open.
      /// </summary>
      [Fact]
      public void J6_RowClickShowsTheTagDescription()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["full.jpg"]);
            w.Select(0);
            ListView listView = w.Get<ListView>("listView");
            listView.Items.Cast<ListViewItem>().First(item => item.Text == "DateTime").Selected = true;

            Priv.Call(w.Form, "OnRowClick", listView, EventArgs.Empty);

            PhotoTips tips = Application.OpenForms.OfType<PhotoTips>().Single();
            Assert.Equal("Date and time the image was created", Priv.Get<Label>(tips, "labelTipText").Text);
            Priv.Call(tips, "OnTipClick", null, EventArgs.Empty);
            Assert.Empty(Application.OpenForms.OfType<PhotoTips>());
         }
      }

      /// <summary>
      /// A custom date is chosen and Change is run. Splitting on a string that occurs three times
      /// gives four parts, so Length - 1 = 3 means exactly three date fields now hold the new
      /// value. The old date must be gone from the file but kept in the .bak copy. The file time,
      /// the thumbnail label and textLastWrite all follow the new date.
      /// </summary>
      [Fact]
      public void J7_ChangeRewritesTheTagsAndTheFileDate()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["full.jpg"]);
            w.Select(0);
            DateTime dt = new DateTime(2011, 3, 4, 5, 6, 7);
            w.Get<RadioButton>("radioCustomDate").Checked = true;
            w.Get<DateTimePicker>("dateCustomTimePicker").Value = dt;

            Priv.Call(w.Form, "OnButtonChange", null, EventArgs.Empty);

            string strFile = File.ReadAllText(pics["full.jpg"], System.Text.Encoding.ASCII);
            Assert.Equal(3, strFile.Split(new[] { "2011:03:04 05:06:07" }, StringSplitOptions.None).Length - 1);
            Assert.DoesNotContain("2004:07:15", strFile);
            Assert.Contains("2004:07:15 10:30:00", File.ReadAllText(pics["full.jpg.bak"]));
            Assert.Equal(dt, File.GetLastWriteTime(pics["full.jpg"]));
            Assert.Equal("2011:03:04 05:06:07", Priv.Get<Label>(w.Thumb(0), "labelImageDate").Text);
            Assert.Equal("2011:03:04 05:06:07", w.Get<TextBox>("textLastWrite").Text);
         }
      }

      /// <summary>
      /// UpdateFileDate parses "yyyy:MM:dd HH:mm:ss" text into the last write time. It leaves the
      /// picture's stored date in the contents, and it returns false once the file no longer
      /// exists.
      /// </summary>
      [Fact]
      public void J8_UpdateFileDateSetsTheFileTimes()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["full.jpg"]);
            w.Select(0);

            Assert.True(w.Thumb(0).UpdateFileDate("2010:01:02 03:04:05"));

            Assert.Equal(new DateTime(2010, 1, 2, 3, 4, 5), File.GetLastWriteTime(pics["full.jpg"]));
            Assert.Contains("2004:07:15 10:30:00", File.ReadAllText(pics["full.jpg"]));
            File.Delete(pics["full.jpg"]);
            Assert.False(w.Thumb(0).UpdateFileDate("2010:01:02 03:04:05"));
         }
      }

      /// <summary>
      /// Inserting tag 0x9003 into the undated picture must first copy the untouched bytes to .bak
      /// and then change the file. The thumbnail takes the creation date shown in textCreation and
      /// turns green.
      /// </summary>
      [Fact]
      public void J9_InsertTagRewritesTheFileWithABackup()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["nodate.jpg"]);
            w.Select(0);
            byte[] abBefore = File.ReadAllBytes(pics["nodate.jpg"]);
            w.Get<RadioButton>("radioCreation").Checked = true;
            string strDate = w.Get<TextBox>("textCreation").Text;

            Priv.Call(w.Form, "InsertDate", 0x9003);

            Assert.Equal(abBefore, File.ReadAllBytes(pics["nodate.jpg.bak"]));
            Assert.NotEqual(abBefore, File.ReadAllBytes(pics["nodate.jpg"]));
            Assert.Equal(strDate, Priv.Get<Label>(w.Thumb(0), "labelImageDate").Text);
            Assert.Equal(Color.FromArgb(128, 250, 128), Priv.Get<PictureBox>(w.Thumb(0), "pictureBox").BackColor);
         }
      }

      /// <summary>
      /// Deleting tag 0x9003 keeps the original bytes in .bak, changes the file and turns the
      /// thumbnail backdrop white.
      /// </summary>
      [Fact]
      public void J10_DeleteTagRewritesTheFileWithABackup()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["full.jpg"]);
            w.Select(0);
            byte[] abBefore = File.ReadAllBytes(pics["full.jpg"]);

            Priv.Call(w.Form, "DeleteDate", 0x9003);

            Assert.Equal(abBefore, File.ReadAllBytes(pics["full.jpg.bak"]));
            Assert.NotEqual(abBefore, File.ReadAllBytes(pics["full.jpg"]));
            Assert.Equal(Color.FromArgb(255, 255, 255), Priv.Get<PictureBox>(w.Thumb(0), "pictureBox").BackColor);
         }
      }

      /// <summary>
      /// FileDate is on by default. Unchecking FileDate and DTOriginal and pressing OK writes 0 for
      /// both, while Backups stays 1. A second dialog opened with language 1 reads those values
      /// back and shows its Cyrillic title. A new FormMain copies them into its flags, with
      /// DateTimeDigitized still on.
      /// </summary>
      [Fact]
      public void J11_OptionsAreSavedOnOkAndReadAtStart()
      {
         using (Settings settings = new Settings())
         {
            using (FormOptions options = new FormOptions(0))
            {
               options.Show();
               Assert.True(Priv.Get<CheckBox>(options, "checkBoxFileDate").Checked);
               Priv.Get<CheckBox>(options, "checkBoxFileDate").Checked = false;
               Priv.Get<CheckBox>(options, "checkBoxDateTimeOriginal").Checked = false;
               Priv.Call(options, "OnOK", null, EventArgs.Empty);
            }
            Assert.Equal(0, Settings.Read("FileDate"));
            Assert.Equal(0, Settings.Read("DTOriginal"));
            Assert.Equal(1, Settings.Read("Backups"));

            using (FormOptions options = new FormOptions(1))
            {
               options.Show();
               Assert.False(Priv.Get<CheckBox>(options, "checkBoxFileDate").Checked);
               Assert.True(Priv.Get<CheckBox>(options, "checkBoxDateTime").Checked);
               Assert.Equal(" Опции", options.Text);
            }

            FormMain form = new FormMain();
            form.Show();
            Assert.False(Priv.Get<bool>(form, "m_bUpdateFileDate"));
            Assert.False(Priv.Get<bool>(form, "m_bUseDateTimeOriginal"));
            Assert.True(Priv.Get<bool>(form, "m_bUseDateTimeDigitized"));
            form.Dispose();
         }
      }

      /// <summary>
      /// Switching to Russian relabels the controls, moves the check mark between the two language
      /// items and sets Language to 1. Closing the form writes that value to the settings.
      /// </summary>
      [Fact]
      public void J12_LanguageSwitchesTheCaptionsAndIsSavedOnExit()
      {
         using (MainWindow w = new MainWindow())
         {
            Priv.Call(w.Form, "OnLanguageRussian", null, EventArgs.Empty);
            Assert.Equal("Изменить Дату", w.Get<Button>("buttonChange").Text);
            Assert.Equal("Изображение", w.Get<Label>("labelPictureCaption").Text);
            Assert.True(w.Get<MenuItem>("menuLanguageRussian").Checked);
            Assert.False(w.Get<MenuItem>("menuLanguageEnglish").Checked);
            Assert.Equal(1, w.Form.Language);

            w.Form.Close();
            Assert.Equal(1, Settings.Read("Language"));
         }
      }

      /// <summary>
      /// The help file edc.chm must be copied to the folder the program runs from.
      /// </summary>
      [Fact]
      public void J13_TheManualStandsBesideTheProgram()
      {
         string strFolder = AppDomain.CurrentDomain.BaseDirectory;
         Assert.True(File.Exists(Path.Combine(strFolder, "edc.chm")));
      }

      /// <summary>
      /// Version 1.0.0 comes from the assembly version through ToString(3), behind the Cyrillic
      /// prefix.
      /// </summary>
      [Fact]
      public void J14_AboutFollowsTheLanguage()
      {
         using (FormAbout about = new FormAbout(1))
         {
            about.Show();
            Assert.Equal(" О программе", about.Text);
            Assert.Equal("Версия 1.0.0", Priv.Get<Label>(about, "labelVersion").Text);
         }
      }

      /// <summary>
      /// Selecting a menu item puts its hint in the status pane and starts a 3000 ms timer. The
      /// timer's tick restores Ready and stops the timer.
      /// </summary>
      [Fact]
      public void J15_MenuHintShowsAndReadyComesBack()
      {
         using (MainWindow w = new MainWindow())
         {
            StatusBarInfoPanel pane = w.Get<StatusBarInfoPanel>("statusBarInfoPane");
            w.Get<MenuItem>("menuFileOpen").PerformSelect();
            Assert.Equal("Opens an existing picture", pane.Text);
            Timer timer = w.Get<Timer>("timerTips");
            Assert.True(timer.Enabled);
            Assert.Equal(3000, timer.Interval);

            Priv.Call(w.Form, "OnTimerTips", null, EventArgs.Empty);
            Assert.Equal("Ready", pane.Text);
            Assert.False(timer.Enabled);
         }
      }

      [Fact]
      public void J16_ExitSavesThePlacementAndMinimizedAsNormal()
      {
         using (MainWindow w = new MainWindow())
         {
            w.Form.Location = new Point(33, 44);
            w.Form.Size = new Size(700, 500);
            w.Form.WindowState = FormWindowState.Minimized;
            // DoEvents lets the minimize be handled before Close. The saved state must still be
            // Normal, with the placement it had before, so the next start does not open minimized.
            Application.DoEvents();

            w.Form.Close();

            Assert.Equal(33, Settings.Read("Left"));
            Assert.Equal(44, Settings.Read("Top"));
            Assert.Equal(700, Settings.Read("Width"));
            Assert.Equal((int)FormWindowState.Normal, Settings.Read("WindowState"));

            FormMain form = new FormMain();
            form.Show();
            Assert.Equal(new Point(33, 44), form.Location);
            Assert.Equal(700, form.Width);
            form.Dispose();
         }
      }

      /// <summary>
      /// At width 1400 all three thumbnails fit in one row. At 640, the columns are the panel width
      /// divided by the thumbnail width plus a 10-pixel gap. The third thumbnail sits in row 2 /
      /// nColumns, using integer division. For example, a 400-pixel panel with 190-pixel thumbnails
      /// gives 400 / 200 = 2 columns, so the third is in row 1 at top 5 + height + 5.
      /// </summary>
      [Fact]
      public void J17_ResizeLaysTheGridOutAgain()
      {
         using (Pictures pics = new Pictures())
         using (MainWindow w = new MainWindow())
         {
            w.Open(pics["full.jpg"], pics["nodate.jpg"], pics["zero.jpg"]);
            w.Form.Width = 1400;
            Application.DoEvents();
            Assert.Equal(w.Thumb(0).Top, w.Thumb(2).Top);

            w.Form.Width = 640;
            Application.DoEvents();
            int nColumns = w.Thumbs.Width / (w.Thumb(0).Width + 10);
            Assert.Equal(5 + (w.Thumb(0).Height + 5) * (2 / nColumns), w.Thumb(2).Top);
            Assert.True(w.Thumb(2).Top > w.Thumb(0).Top);
         }
      }
   }
}
