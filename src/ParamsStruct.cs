using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DesktopTweet
{
	/// <summary>
	/// ParamsStruct. A struct to save a text field value, or a file to be attached.
	/// </summary>
	public class ParamsStruct
	{
		#region ParamType
		/// <summary>
		/// ParamType.
		/// </summary>
		public enum ParamType { Text, File, Stream };
		#endregion		
        
		#region Instance Fields
		/// <summary>
		/// Only the fields that match _Type are used; the others keep their defaults.
		/// </summary>
		private string _Name = "";
		private string _Value = "";
		private string _FileRoute = "";
		private string _FileType = "";
		private string _FileName = "";
		private ParamType _Type = ParamsStruct.ParamType.Text;
		/// <summary>
		/// Not copied, so later changes to the caller's stream show up in the body sent.
		/// </summary>
		private MemoryStream _stream;
		#endregion		
        
		#region Public properties
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public string Value
		{
			get { return _Value; }
			set { _Value = value; }
		}

		public ParamType Type { get { return _Type; } }

		public string FileRoute
		{
			get { return _FileRoute; }
			set { _FileRoute = value; }
		}

		public string FileType
		{
			get { return _FileType; }
			set { _FileType = value; }
		}

		public string FileName
		{
			get { return _FileName; }
			set { _FileName = value; }
		}
		#endregion
		
		#region Construcors

		/// <summary>
		/// ParamsStruct. Constructor for a TEXT parameter.
		/// </summary>
		/// <param name="name">Parameter name.</param>
		/// <param name="value">Parameter value.</param>
		public ParamsStruct(string name, string value)
		{
			_Name = name;
			_Value = value;
		}

		/// <summary>
		/// ParamsStruct. Constructor for a FILE parameter.
		/// </summary>
		/// <param name="name">Param name.</param>
		/// <param name="fileRoute">Local file path.</param>
		/// <param name="fileType">File mime type.</param>
		public ParamsStruct(string name, string fileRoute, string fileType)
		{
			_Name = name;
			_FileRoute = fileRoute;
			_FileType = fileType;
			_Type = ParamType.File;
		}

		/// <summary>
		/// ParamsStruct. Constructor for a STREAM parameter.
		/// </summary>
		/// <param name="name">Param name.</param>
		/// <param name="stream">MemoryStream object.</param>
		/// <param name="fileName">File name to be reported in the request.</param>
		/// <param name="fileType">Stream mime type.</param>
		public ParamsStruct(string name, MemoryStream stream, string fileName, string fileType)
		{
			_Name = name;
			_stream = stream;
			_FileName = fileName;
			_FileType = fileType;
			_Type = ParamType.Stream;
		}
		#endregion

		#region Returns only the file name.

		/// <summary>
		/// GetOnlyFileName. Returns only the file name.
		/// </summary>
		/// <returns>File name.</returns>
		public string GetOnlyFileName()
		{
			// Stream parameters keep their name in FileName instead, so this returns "" for them.
			if (_Type != ParamType.File) return "";
			// Get only the file name
			return Path.GetFileName(_FileRoute);
		}
		
		#endregion
        
		#region Returns file data byte[].
		/// <summary>
		/// RequestValue. Returns the value to be sent.
		/// </summary>
		public byte[] RequestValue
		{
			get
			{
				switch (_Type)
				{
					case ParamType.Stream:
						// Null here makes the body builder throw when it enumerates this part.
						if (_stream.Length <= 0)
							return null;

						byte[] stream = null;

						try
						{
							stream = _stream.ToArray();
						}
						catch (Exception ex)
						{
							// A read failure is shown to the user and null is returned, instead of
							// an exception reaching the sender.
							MessageBox.Show(ex.Message, "Error! POST Request Data Exception occurred!", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						return stream;

					case ParamType.File:

						FileStream fs = null;
						BinaryReader br = null;
						byte[] file = null;

						// The file is checked again at send time, because it may have been removed
						// since AddFileParam.
						if (!File.Exists(_FileRoute))
							throw new FileNotFoundException("The attached file no longer exists.", _FileRoute);

						try
						{
							fs = File.OpenRead(_FileRoute);
							br = new BinaryReader(fs);
							// The cast limits a file to int.MaxValue bytes, and the whole file is
							// held in memory.
							file = br.ReadBytes((int)fs.Length);
						}
						catch (Exception ex)
						{
							// Shown, then passed on, so the request fails instead of sending a part
							// without data.
							MessageBox.Show(ex.Message, "Error! POST Request Data Exception occurred!", MessageBoxButtons.OK, MessageBoxIcon.Error);
							throw;
						}
						finally
						{
							if (fs != null)
								fs.Close();
							if (br != null)
								br.Close();
						}

						return file;

				}

				// Text is the default case and is sent as UTF-8.
				return Encoding.UTF8.GetBytes(_Value);
			}
		}
		#endregion
	}
}
