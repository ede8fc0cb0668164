using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExifDataChanger.Tests
{
   /// <summary>
   /// Reaches the program's private fields and handlers, the way its own events reach them.
   /// </summary>
   static class Priv
   {
      const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

      public static T Get<T>(object obj, string strName)
      {
         return (T)obj.GetType().GetField(strName, Flags).GetValue(obj);
      }

      public static void Set(object obj, string strName, object value)
      {
         obj.GetType().GetField(strName, Flags).SetValue(obj, value);
      }

      public static object Call(object obj, string strName, params object[] args)
      {
         try
         {
            return obj.GetType().GetMethod(strName, Flags).Invoke(obj, args);
         }
         catch (TargetInvocationException ex)
         {
            throw ex.InnerException;
         }
      }
   }

   /// <summary>
   /// Empties HKCU\Software\ExifChanger for a test and puts its values back afterwards.
   /// </summary>
   sealed class Settings : IDisposable
   {
      const string Key = @"Software\ExifChanger";
      Hashtable m_saved = new Hashtable();

      public Settings()
      {
         using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
            if (key != null)
               foreach (string strName in key.GetValueNames())
                  m_saved[strName] = key.GetValue(strName);
         Registry.CurrentUser.DeleteSubKeyTree(Key, false);
      }

      public static void Write(string strName, int nValue)
      {
         using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            key.SetValue(strName, nValue);
      }

      public static object Read(string strName)
      {
         using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
            return key == null ? null : key.GetValue(strName);
      }

      public void Dispose()
      {
         Registry.CurrentUser.DeleteSubKeyTree(Key, false);
         if (m_saved.Count > 0)
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            {
               foreach (DictionaryEntry entry in m_saved)
                  key.SetValue((string)entry.Key, entry.Value);
               // Mono writes the registry to disk later; the test host may end before that.
               key.Flush();
            }
      }
   }

   /// <summary>
   /// A folder of copies of the test pictures, removed afterwards.
   /// </summary>
   sealed class Pictures : IDisposable
   {
      public readonly string Folder;

      public Pictures(string strFolderName = "pictures")
      {
         Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), strFolderName);
         Directory.CreateDirectory(Folder);
         string strData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
         foreach (string strFile in Directory.GetFiles(strData))
            File.Copy(strFile, Path.Combine(Folder, Path.GetFileName(strFile)));
      }

      public string this[string strName]
      {
         get { return Path.Combine(Folder, strName); }
      }

      public void Dispose()
      {
         Directory.Delete(Path.GetDirectoryName(Folder), true);
      }
   }

   /// <summary>
   /// The main window as the program starts it, shown, with the settings emptied first.
   /// </summary>
   sealed class MainWindow : IDisposable
   {
      public readonly FormMain Form;
      public readonly Settings Settings;

      public MainWindow(Action prepare = null)
      {
         Settings = new Settings();
         // Controls throw when another thread than their own touches them, as under a debugger.
         Control.CheckForIllegalCrossThreadCalls = true;
         if (prepare != null)
            prepare();
         Form = new FormMain();
         Form.Show();
         Application.DoEvents();
      }

      public T Get<T>(string strName)
      {
         return Priv.Get<T>(Form, strName);
      }

      public Panel Thumbs
      {
         get { return Get<Panel>("panelPhotoThumbs"); }
      }

      public ThumbNail Thumb(int nIndex)
      {
         return (ThumbNail)Thumbs.Controls[nIndex];
      }

      /// <summary>
      /// What OnFileOpen does after its dialog: the list of files, then LoadThumbnails on a worker
      /// thread, while this thread handles the window's messages.
      /// </summary>
      public void Open(params string[] astrFiles)
      {
         ArrayList arFiles = Get<ArrayList>("m_arFiles");
         arFiles.Clear();
         arFiles.AddRange(astrFiles);
         Exception error = null;
         Thread thread = new Thread(new ThreadStart(() =>
         {
            try { Priv.Call(Form, "LoadThumbnails"); }
            catch (Exception ex) { error = ex; }
         }));
         Priv.Set(Form, "m_pConvertThread", thread);
         thread.Start();
         while (thread.IsAlive)
         {
            Application.DoEvents();
            Thread.Sleep(10);
         }
         Application.DoEvents();
         if (error != null)
            throw error;
      }

      /// <summary>
      /// A click on the thumbnail, which sends its path to the window.
      /// </summary>
      public void Select(int nIndex)
      {
         Priv.Call(Thumb(nIndex), "OnThumbClick", null, EventArgs.Empty);
         Application.DoEvents();
         // Without a selection the handlers stop at a message box, so a lost click fails here.
         Assert.Equal(Thumb(nIndex).FilePath, Priv.Get<string>(Form, "m_strFilePath"));
      }

      public void Dispose()
      {
         if (!Form.IsDisposed)
            Form.Dispose();
         Settings.Dispose();
      }
   }
}
