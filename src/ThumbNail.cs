namespace ExifDataChanger
{
	using System;
	using System.Drawing; 
	using System.Reflection;
	using System.IO;
	using System.Windows.Forms;
	using System.Text;
	using System.Drawing.Imaging; 

	/// <summary>
	/// Summary description for ThumbNail.
	/// </summary>
	public class ThumbNail : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.Label labelImageDate;
		/// <summary>
		/// Full-size image from m_strPath, null for an empty path. Image.FromFile keeps the file
		/// open until Dispose, so every method that writes the file disposes it first and reloads
		/// it after.
		/// </summary>
		private System.Drawing.Image m_Image = null;
		private string m_strPath = "";

		public string FilePath
		{
			get
			{
				return m_strPath;
			}
		}
		
		public System.Drawing.Image Image 
		{
			get 
			{
				return m_Image;
			}
		}

		public ThumbNail(string strPath)
		{			
			InitializeComponent();

			m_strPath = strPath;

			// проверка на пустоту имени загружаемого файла
			if (!strPath.Equals(""))
			{
				m_Image = System.Drawing.Image.FromFile(strPath);

				int nNewWidth = m_Image.Width;
				int nNewHeight = m_Image.Height;

				// The picture box is 128 by 128. Example: 3000 x 2000 becomes 128 x 85 (2000 * 128
				// / 3000, integer division). Images within 128 keep their size.
				int nMinSize = Math.Min(pictureBox.Width, pictureBox.Height); 

				// если размер кндидата на миниатюру больше размера миниатюры,
				// то приводим его в соответствие
				if (m_Image.Width > nMinSize || 
					m_Image.Height > nMinSize) 
				{
					// конструкция if-else здесь нужна для того, чтобы сохранить 
					// аспектное соотношение преобразовываемого рисунка при
					// вписывании его в прямоугольник блока (квадрат 128 x 128)
					if (m_Image.Width > m_Image.Height) 
					{
						nNewWidth = nMinSize;
						nNewHeight = Math.Max(1, m_Image.Height * nMinSize / m_Image.Width);
					} 
					else 
					{
						nNewWidth = Math.Max(1, m_Image.Width * nMinSize / m_Image.Height);
						nNewHeight = nMinSize;
					}
				}

				pictureBox.Image = new System.Drawing.Bitmap(m_Image, nNewWidth, nNewHeight);
				labelFileName.Text = Path.GetFileName(strPath);
				// GetImageDate replaces this pixel size with the 0x9003 date when that tag can be
				// read.
				labelImageDate.Text = string.Format("{0} x {1}", m_Image.Size.Width, m_Image.Size.Height);
				GetImageDate(strPath);
			}
		}

		/// <summary>
		/// Обновляет информацию о дате создания изображения
		/// </summary>
		/// <param name="strDate">Дата, на которую надо обновить</param>
		/// <param name="bUpdateDateTime">Обновлять ли поле "Дата и время фотографии" (tag 0x0132)?</param>
		/// <param name="bUpdateDateTimeOriginal">Обновлять ли поле "Дата и время создания" (tag 0x9003)?</param>
		/// <param name="bUpdateDateTimeDigitized">Обновлять ли поле "Дата и время оцифровки" (tag 0x9004)?</param>
		/// <param name="bCreateBackups">Создавать ли резервную копию?</param>
		/// <returns> true - в случае успеха, false - в случае неудачи</returns>
		public bool UpdateDate(string strDate, 
			bool bUpdateDateTime,
			bool bUpdateDateTimeOriginal,
			bool bUpdateDateTimeDigitized,
			bool bCreateBackups)
		{
			// проверка на корректность входных аргументов
			if (strDate.Length != 19)
				return false; // неверная длина даты
			// другие тесты пропустим, ибо это free-ware version :)))

			// получение списка TagId свойств
			int[] arrayProperties = m_Image.PropertyIdList;

			// Dates are written by patching the raw file. Each selected tag's old text is found in
			// the file and overwritten in place with strDate, so the file length never changes.
			// Only the length of strDate is checked, e.g. "2004:07:15 10:30:00".
			bool bContains0x132 = false; // Содержит ли изображение поле "Дата и время фотографии"
			bool bContains0x9003 = false; // Содержит ли изображение поле "Дата и время создания"
			bool bContains0x9004 = false; // Содержит ли изображение поле "Дата и время оцифровки"

			// В цикле просматриваем доступные свойства TagId на предмет
			// нахождения в них подходящих TagId
			foreach (int nProp in arrayProperties)
			{
				switch (nProp)
				{
					case 0x0132:
						bContains0x132 = true;
						break;
					case 0x9003:
						bContains0x9003 = true;
						break;
					case 0x9004:
						bContains0x9004 = true;
						break;
				}
			}

			// если нужно изменить хотя бы одно из полей, то далее выполняем обработку
			if (bContains0x132 || bContains0x9003 || bContains0x9004)
			{
				// ReplaceBytes overwrites the nth match across the whole file, counting from 1.
				// Tags often hold the same text, so each later tag skips the matches of earlier
				// ones. This relies on 0x0132, 0x9003 and 0x9004 appearing in that order in the
				// file.
				int nSearchStep = 1; // вхождение, с которого начинается замена строки
				string str_0x132 = "";  // Здесь будет храниться оригинальное значение Tag 0x0132
				string str_0x9003 = ""; // Здесь будет храниться оригинальное значение Tag 0x9003
				string str_0x9004 = ""; // Здесь будет храниться оригинальное значение Tag 0x9004

				// создание резервной копии при необходимости
				if (bCreateBackups == true)
				{
					// Taken once, before any byte changes, and it replaces an earlier .bak.
					System.IO.File.Copy(m_strPath, m_strPath+".bak", true);
				}

				// читаем Tag 0x0132 и обновляем его, если совпадает с оригинальным
				if (bContains0x132)
				{
					PropertyItem item = m_Image.GetPropertyItem(0x0132);
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					// Len - 1 drops the terminating zero byte of the ASCII value.
					str_0x132 = enc.GetString(item.Value, 0, Math.Max(item.Len-1, 0));

					if (!str_0x132.Equals(""))
					{
						if (bUpdateDateTime == true)
						{
							ReplaceBytes(str_0x132, strDate, 1);
						}
					}
				}

				// читаем Tag 0x9003 и обновляем его, если совпадает с оригинальным
				if (bContains0x9003)
				{
					PropertyItem item = m_Image.GetPropertyItem(0x9003);
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					str_0x9003 = enc.GetString(item.Value, 0, Math.Max(item.Len-1, 0));

					if (!str_0x9003.Equals(""))
					{
						if (bUpdateDateTimeOriginal == true)
						{
							if (bContains0x132)
							{
								// если обновление Tag0x0132 снижало общее кол-во замен,
								// то далее должно включать новое значение Tag0x0132 и
								// соответственно прибавитьсобственное значение количества
								// замен
								if ( (  str_0x9003.Equals(strDate) && bUpdateDateTime != false) ||
									 (  str_0x9003.Equals(str_0x132) && bUpdateDateTime == false)  )
								{
									// Example: all three tags hold one old text. If 0x0132 was
									// left alone, its match is still first, so 0x9003 is the
									// second. The same holds if 0x0132 now holds strDate and
									// 0x9003 already equals it.
									nSearchStep++;
								}
							}
							ReplaceBytes(str_0x9003, strDate, nSearchStep);
						}
					}
				}

				// читаем Tag 0x9004 и обновляем его, если совпадает с оригинальным
				if (bContains0x9004)
				{
					PropertyItem item = m_Image.GetPropertyItem(0x9004);
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					str_0x9004 = enc.GetString(item.Value, 0, Math.Max(item.Len-1, 0));

					if (!str_0x9004.Equals(""))
					{
						if (bUpdateDateTimeDigitized == true)
						{
							// Reset because the 0x9003 step may have raised it. Both earlier tags
							// are counted again.
							nSearchStep = 1;

							if (bContains0x132)
							{
								// если обновление Tag0x0132 ИЛИ Tag 0x9003 снижало общее 
								// кол-во замен, то далее должно включать новое значение
								// Tag0x0132 ИЛИ Tag0x9003 и соответственно прибавить
								// собственное значение количества замен
								if ( (  str_0x9004.Equals(strDate) && bUpdateDateTime != false) ||
									 (  str_0x9004.Equals(str_0x132) && bUpdateDateTime == false)  )
								{
									nSearchStep++;
								}
							}

							if (bContains0x9003)
							{
								// если обновление Tag0x0132 ИЛИ Tag 0x9003 снижало общее 
								// кол-во замен, то далее должно включать новое значение
								// Tag0x0132 ИЛИ Tag0x9003 и соответственно прибавить
								// собственное значение количества замен
								if ( (  str_0x9004.Equals(strDate) && bUpdateDateTimeOriginal != false) ||
									 (  str_0x9004.Equals(str_0x9003) && bUpdateDateTimeOriginal == false)  )
								{
									// When both earlier tags match, 0x9004 is the third match.
									nSearchStep++;
								}
							}
							
							ReplaceBytes(str_0x9004, strDate, nSearchStep);
						}
					}
				}

				// теперь - выделение "зеленым", если в итоге дата "cреагировала"
				// The label shows 0x9003, so only its rewrite changes it.
				if (bUpdateDateTimeOriginal && !str_0x9003.Equals(""))
				{
					pictureBox.BackColor = System.Drawing.Color.FromArgb(128, 250, 128); 
					labelImageDate.Text = strDate;
				}
			}
			// Also true when none of the three tags exists. Nothing is written then, not even a
			// backup.
			return true;
		}

		/// <summary>
		/// Sets the creation and last write times to strDate in the format below, e.g. "2004:07:15
		/// 10:30:00". Other text makes ParseExact throw. Returns false only when the file is
		/// missing.
		/// </summary>
		public bool UpdateFileDate(string strDate)
		{
			if	(File.Exists(m_strPath))
			{
				string strFormat = "yyyy:MM:dd HH:mm:ss";
				DateTime dt = System.DateTime.ParseExact(strDate, strFormat, null); 

				if (m_Image != null)
					m_Image.Dispose();

				File.SetLastWriteTime(m_strPath, dt);
				File.SetCreationTime(m_strPath, dt);
				
				m_Image = System.Drawing.Image.FromFile(m_strPath);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds nTagId as an ASCII tag holding strDate. Returns false if strDate is not 19
		/// characters. Also returns false if the tag exists, after a warning in English (nLanguage
		/// 0) or Russian.
		/// </summary>
		public bool InsertDate(string strDate, 
			Int32 nTagId,
			bool bCreateBackups,
			Int32 nLanguage)
		{
			// проверка на корректность входных аргументов
			if (strDate.Length != 19)
				return false; // неверная длина даты

			// получение списка TagId свойств
			int[] arrayProperties = m_Image.PropertyIdList;

			// В цикле просматриваем доступные свойства TagId на предмет
			// нахождения в них подходящих TagId
			bool bAlreadyInPropList = false; // найден вставляемый TagId в массиве свойств передаваемого изображения
			foreach (int nProp in arrayProperties)
			{
				if (nProp == nTagId)
				{ 
					bAlreadyInPropList = true; // найден вставляемый TagId в массиве свойств передаваемого изображения
					break;
				}
			}

			if (bAlreadyInPropList) // Свойство для вставки уже имеется в изображении
			{ 
				if (nLanguage == 0)
					MessageBox.Show("Target image property already exists", "EXIF date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					MessageBox.Show("Добавляемое свойство уже имеется в изображении", "EXIF date Changer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			
				return false;
			}
			else // приступаем к вставке
			{
				// новый объект, представляющий собой вставляемое свойство
				ConstructorInfo ci = typeof(PropertyItem).GetConstructor(
					BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public,
					null, new Type[0], null);

				// PropertyItem has no public constructor, so its non-public parameterless one is
				// invoked.
				PropertyItem itemNew  = (PropertyItem) ci.Invoke(null);
				itemNew.Id = nTagId;
				// 19 date characters plus a terminating zero, which the new array leaves as 0.
				// Type 2 is ASCII.
				itemNew.Len = 20;
				itemNew.Type = 2;
				char[] cArr = strDate.ToCharArray();
				byte[] newValue = new byte[20];

				for	(int i=0; i<strDate.Length; i++)
				{
					newValue[i] = (byte) cArr[i];
				}

				itemNew.Value = newValue; 

				// путь к временному файлу
				string strTmpNew = System.IO.Path.GetTempFileName();

				// создание резервной копии при необходимости
				if (bCreateBackups == true)
				{
					System.IO.File.Copy(m_strPath, m_strPath+".bak", true);
				}

				// собственно, вставка свойства
				m_Image.SetPropertyItem(itemNew);

				// запись нового свойства во временный файл
				m_Image.Save(strTmpNew);	

				// "отпускаем" текущую картинку
				m_Image.Dispose();

				// перезаписываем исходный файл новым из Tmp
				System.IO.File.Copy(strTmpNew, m_strPath, true);
				// GDI+ cannot save over the file the image is still open on. Hence the temporary
				// file, then Dispose, then the copy.
				System.IO.File.Delete(strTmpNew);

				// обновляем картинку
				m_Image = System.Drawing.Image.FromFile(m_strPath);

				// дополнительно - выделение "зеленым"
				if (nTagId == 0x9003)
					pictureBox.BackColor = System.Drawing.Color.FromArgb(128, 250, 128); 
				
				labelImageDate.Text = strDate;

				return true;
			}
		}

		/// <summary>
		/// Mirrors InsertDate and returns false with a warning when the tag is absent.
		/// </summary>
		public bool DeleteDate(Int32 nTagId,
			bool bCreateBackups,
			Int32 nLanguage)
		{
			// получение списка TagId свойств
			int[] arrayProperties = m_Image.PropertyIdList;

			// В цикле просматриваем доступные свойства TagId на предмет
			// нахождения в них подходящих TagId
			bool bAlreadyInPropList = false; // найден удаляемый TagId в массиве свойств передаваемого изображения
			foreach (int nProp in arrayProperties)
			{
				if (nProp == nTagId)
				{ 
					bAlreadyInPropList = true; // найден удаляемый TagId в массиве свойств передаваемого изображения
					break;
				}
			}

			if (!bAlreadyInPropList) // Удаляемое свойство отсутствует в изображении
			{ 
				if (nLanguage == 0)
					MessageBox.Show("Target picture does not include deleting property", "EXIF date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					MessageBox.Show("Удаляемое свойство в изображении отсутствует", "EXIF date Changer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			
				return false;
			}
			else // приступаем к удалению
			{
				// путь к временному файлу
				string strTmpNew = System.IO.Path.GetTempFileName();

				// создание резервной копии при необходимости
				if (bCreateBackups == true)
				{
					System.IO.File.Copy(m_strPath, m_strPath+".bak", true);
				}

				// собственно, удаление свойства
				m_Image.RemovePropertyItem(nTagId);

				// запись нового свойства во временный файл
				m_Image.Save(strTmpNew);	

				// "отпускаем" текущую картинку
				m_Image.Dispose();

				// перезаписываем исходный файл новым из Tmp
				System.IO.File.Copy(strTmpNew, m_strPath, true);
				System.IO.File.Delete(strTmpNew);

				// обновляем картинку
				m_Image = System.Drawing.Image.FromFile(m_strPath);

				// дополнительно - выделение "зеленым"
				if (nTagId == 0x9003)
					pictureBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 255); 

				return true;
			}
		}

		/// <summary>
		/// Matches are counted over the whole file, image data included. Both texts must fit the
		/// 20-byte buffers, and only the low byte of each character is used. Fewer than nStep
		/// matches writes nothing.
		/// </summary>
		private void ReplaceBytes(string strWhat, string strWith, int nStep)
		{
			int nWhatLen = strWhat.Length;
			int nWithLen = strWith.Length;

			// в принципе такого быть не может, но - чем черт не шутит
			if (nWhatLen < 1 || nWithLen < 1) 
				return;

			int cnt = 0; // просто временная "полезная" переменная
			byte[] bWhat = new byte[20]; // массив для текущей строки
			byte[] bWith = new byte[20]; // массив для новой строки

			// преобразуем оригинал
			for (cnt=0; cnt<strWhat.Length; cnt++)
			{
				bWhat[cnt] = (byte) strWhat[cnt];
			}

			// преобразуем новое значение
			for (cnt=0; cnt<strWith.Length; cnt++)
			{
				bWith[cnt] = (byte) strWith[cnt];
			}

			// проверяем существование файла
			if	(File.Exists(m_strPath))
			{
				if (m_Image != null)
					m_Image.Dispose();

				// Possible only because m_Image was disposed above. The finally block loads it
				// again, also when the file cannot be opened, locked or read.
				FileStream fs = null;
				try
				{
					fs = new FileStream(m_strPath, 
						FileMode.Open, 
						FileAccess.ReadWrite, 
						FileShare.ReadWrite);

					long nFileSize = fs.Length; // размер файла
					long i = 0; // просто временная "полезная" переменная
					long j = 0; // просто временная "полезная" переменная
					byte[] bThisPart = new byte[nFileSize+1]; // массив для текущего БЛОКА из файла
					bool bFound = true; // найдены ли все байтики

					// обеспечиваем монопольный доступ к файлу
					fs.Lock(0, fs.Length);
					fs.Read(bThisPart, 0, (int)nFileSize);

					int nSearchCount = 0; // количество найденных вхождений
					bool bCompleted = false; // признак окончания поиска

					for (i=0; i<nFileSize && !bCompleted; i++)
					{
						bFound = true; // начинается поиск

						for (j=0; j<nWhatLen; j++)
						{
							if (bThisPart[i+j] != bWhat[j])
							{
								bFound = false; // искомый байт не совпал, стало быть, все - не совпадает
								break;
							}
						}

						// значит нашли!!!
						if (bFound) 
						{					
							nSearchCount++; // увеличиваем счетчик вхождений

							// если это то вхождение, которое нужно замению
							if (nSearchCount == nStep) 
							{
								// Overwrites nWithLen bytes from the match offset, and then the search
								// stops.
								fs.Seek(i, SeekOrigin.Begin);

								// перезаписываем байты в дату (ага!!!)
								for (j=0; j<nWithLen; j++)
								{
									fs.WriteByte(bWith[j]);
								}

								bCompleted = true; // окончание поиска
							}
						}
					}

					// разблокируем файл
					fs.Unlock(0, fs.Length);
				}
				finally
				{
					// и закрываем его
					if (fs != null)
						fs.Close();

					// обновляем картинку, читаем с диска обновленный файл 
					m_Image = System.Drawing.Image.FromFile(m_strPath);
				}
			}
		}

		/// <summary>
		/// The background turns red when the 0x9003 year reads "0000" and green otherwise. Read
		/// errors are swallowed, so the label may then still show the pixel size.
		/// </summary>
		private void GetImageDate(string strFile)
		{
			// получение списка TagId свойств
			int[] arrayProperties = m_Image.PropertyIdList;
			string strDate = "";

			foreach (int nProp in arrayProperties)
			{
				try
				{
					if (nProp == 0x9003)
					{
						PropertyItem item = m_Image.GetPropertyItem(nProp);
						System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
						strDate = enc.GetString(item.Value, 0, item.Len-1);
					
						labelImageDate.Text = strDate;
						if	(strDate.Substring(0, 4).Equals("0000"))
						{
							pictureBox.BackColor = System.Drawing.Color.FromArgb(250, 128, 128); 
						}
						else
						{
							pictureBox.BackColor = System.Drawing.Color.FromArgb(128, 250, 128); 
						}
						break;
					}
				}
				catch
                {
                }
			}	
		}

		/// <summary>
		/// Sends the path to the parent form as a synchronous WM_COPYDATA (0x004A) message. That
		/// form's message handler acts on the click.
		/// </summary>
		private void OnThumbClick(object sender, System.EventArgs e)
		{
			// Обрабатывает события клика по миниатюре
			// На самом деле отсылает родительскому окну сообщение, в котором
			// указан полный путь к картинке
			IntPtr HMainFrame = this.ParentForm.Handle; 

			Win32.COPYDATASTRUCT pData;
			pData.lpData = m_strPath;
			pData.dwData = 0;
			pData.cbData = 0;

			// Посылаем сообщение WM_COPYDATA
			Win32.SendMessage(HMainFrame, 0x004A, 0, ref pData);
		}			

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Image != null)
				{
					m_Image.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.labelFileName = new System.Windows.Forms.Label();
			this.labelImageDate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.BackColor = System.Drawing.Color.White;
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox.Location = new System.Drawing.Point(1, 1);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(128, 128);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 2;
			this.pictureBox.TabStop = false;
			this.pictureBox.Click += new System.EventHandler(this.OnThumbClick);
			// 
			// labelFileName
			// 
			this.labelFileName.BackColor = System.Drawing.Color.White;
			this.labelFileName.ForeColor = System.Drawing.Color.Black;
			this.labelFileName.Location = new System.Drawing.Point(1, 129);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(128, 20);
			this.labelFileName.TabIndex = 3;
			this.labelFileName.Text = "Filename";
			this.labelFileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelImageDate
			// 
			this.labelImageDate.BackColor = System.Drawing.Color.White;
			this.labelImageDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.labelImageDate.Location = new System.Drawing.Point(1, 149);
			this.labelImageDate.Name = "labelImageDate";
			this.labelImageDate.Size = new System.Drawing.Size(128, 20);
			this.labelImageDate.TabIndex = 4;
			this.labelImageDate.Text = "Image Date";
			this.labelImageDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ThumbNail
			// 
			this.BackColor = System.Drawing.Color.Navy;
			this.Controls.Add(this.labelImageDate);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.pictureBox);
			this.Name = "ThumbNail";
			this.Size = new System.Drawing.Size(130, 170);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
