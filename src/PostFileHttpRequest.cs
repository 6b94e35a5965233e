using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System;

namespace DesktopTweet
{
	/// <summary>
	/// PostFileHttpRequest. Class to send a HTTP POST Request Messages.
	/// You can append parameters that can be Text Strings, Files or Binary streams,
	/// this way it acts as a HTML Form with "Content-Type" = "multipart/form-data".
	/// If you prefer, you can define the whole HTTP Request headers, but this isn't required.
	/// </summary>
	public class PostFileHttpRequest : IDisposable
	{
		#region Instance Fields

		private string _URL = string.Empty;
		/// <summary>
		/// The boundary is appended straight after this value with no separator, so the trailing
		/// semicolon is what separates the two in the header.
		/// </summary>
		private string _ContentType = "multipart/form-data;";
		/// <summary>
		/// Part delimiter inside the body; it must never occur in any text value or file content,
		/// or the server will split the part early.
		/// </summary>
		private string _boundary = "b0UND-4RY-5w1ff";
		private string _Method = "POST";
		/// <summary>
		/// Holds ParamsStruct items in insertion order, and the body is written in that same order.
		/// </summary>
		private readonly ArrayList _Parameters = new ArrayList();
		private WebResponse _response;
		private string _serverName = "";

		#endregion

		#region Construction

		/// <summary>
		/// PostFileHttpRequest. Creates a new HTTP request to send to a Web Server.
		/// </summary>
		/// <param name="address">The Web Service address to send the petition to.
		/// NEITHER Include Parameters in the URL.</param>
		public PostFileHttpRequest(string address, string serverName)
		{
			_URL = address;
			_serverName = serverName;
		}

		/// <summary>
		/// Destructor of PostFileHttpRequest.
		/// </summary>
		~PostFileHttpRequest()
		{
			// Runs on the finalizer thread; it only clears the list and closes any response still
			// held.
			_Parameters.Clear();
			Dispose();
		}

		#endregion

		#region Public Events

		/// <summary>
		/// UploadProgressEvent. この引数は、通信ステータスを通知する
		/// </summary>
		public event EventUploadProgress UploadProgressEvent;
		
		/// <summary>
		/// Dispose. Closes WebResponse. Call when Response has been readed.
		/// </summary>
		public void Dispose()
		{
			// Close WebResponse if not NULL
			if (_response != null)
			{
				_response.Close();
				_response = null;
			}
		}

		#endregion

		#region Add parameters methods

		/// <summary>
		/// AddTextParam. Appends a Text param to the Request Body.
		/// </summary>
		/// <param name="name">The parameter Name.</param>
		/// <param name="value">The parameter Value.</param>
		/// <returns>Returns true if successful, false otherwise.</returns>
		public bool AddTextParam(string name, string value)
		{
			// Empty names or values are rejected rather than sent as empty fields; a null argument
			// throws instead of returning false.
			if (name.Length == 0 || value.Length == 0) return false;
			_Parameters.Add(new ParamsStruct(name, value));
			return true;
		}

		/// <summary>
		/// AddFileParam. Appends a file to be attached to the Request Body.
		/// </summary>
		/// <param name="name">Parameter name.</param>
		/// <param name="fileRoute">File to be attached (real path).</param>
		/// <param name="fileType">File mime type.</param>
		/// <returns>Returns true if successful, false otherwise.</returns>
		public bool AddFileParam(string name, string fileRoute, string fileType)
		{
			// Check for errors
			if (name.Length == 0 || fileType.Length == 0 || !File.Exists(fileRoute)) return false;

			_Parameters.Add(new ParamsStruct(name, fileRoute, fileType));
			return true;
		}

		/// <summary>
		/// AddStreamParam. Appends a MemoryStream to the Request Body.
		/// </summary>
		/// <param name="name">Parameter name.</param>
		/// <param name="stream">MemoryStream containing the binary data.</param>
		/// <param name="fileName">File name to identify the data.</param>
		/// <param name="fileType">Stream mime type.</param>
		/// <returns>Returns true if successful, false otherwise.</returns>
		public bool AddStreamParam(string name, MemoryStream stream, string fileName, string fileType)
		{
			// Check for errors
			if (name.Length == 0 || stream.Length == 0 || fileName.Length == 0 || fileType.Length == 0)
				return false;

			_Parameters.Add(new ParamsStruct(name, stream, fileName, fileType));
			return true;
		}

		#endregion

		#region Request body

		/// <summary>GetRequestBody. 全てのパラメータを、バイト配列に加工する</summary>
		private byte[] GetRequestBody()
		{
			// SendRequest treats null as an empty body and throws.
			if (_Parameters.Count == 0) return null;
			int size = 0;
			// Each part opens with "--" plus the boundary, and the body ends with the same string
			// plus "--".
			string delimiter = "--" + _boundary;
			ArrayList alParams = new ArrayList();
			// Add parameters
			foreach (ParamsStruct p in _Parameters)
			{
				// Append boundary
				alParams.Add(Encoding.ASCII.GetBytes(delimiter + "\r\n"));
				// Check Parameter Type (Text, File, Stream)
				switch (p.Type)
				{
					case ParamsStruct.ParamType.Text:
						// The name is encoded as ASCII, so non-ASCII characters in it become '?'.
						alParams.Add(Encoding.ASCII.GetBytes("Content-Disposition: form-data; name=\"" + p.Name + "\"\r\n"));
						alParams.Add(Encoding.ASCII.GetBytes("\r\n"));
						// Text values are UTF-8 bytes, while the headers around them are ASCII.
						alParams.Add(p.RequestValue);
						alParams.Add(Encoding.ASCII.GetBytes("\r\n"));
						break;
					case ParamsStruct.ParamType.File:
						// The file name is sent without its directory.
						alParams.Add(Encoding.ASCII.GetBytes("Content-Disposition: file; name=\"" + p.Name + "\"; filename=\"" + p.GetOnlyFileName() + "\"\r\n"));
						alParams.Add(Encoding.ASCII.GetBytes("Content-Type: " + p.FileType + ";\r\n"));
						alParams.Add(Encoding.ASCII.GetBytes("\r\n"));
						alParams.Add(p.RequestValue);
						alParams.Add(Encoding.ASCII.GetBytes("\r\n"));
						break;
					case ParamsStruct.ParamType.Stream:
						alParams.Add(Encoding.ASCII.GetBytes("Content-Disposition: file; name=\"" + p.Name + "\"; filename=\"" + p.FileName + "\"\r\n"));
						alParams.Add(Encoding.ASCII.GetBytes("Content-Type: " + p.FileType + "\r\n"));
						alParams.Add(Encoding.ASCII.GetBytes("\r\n"));
						alParams.Add(p.RequestValue);
						alParams.Add(Encoding.ASCII.GetBytes("\r\n"));
						break;
				}
			}
			// No CRLF follows the closing delimiter.
			alParams.Add(Encoding.ASCII.GetBytes(delimiter + "--"));

			// Calculate full request length
			foreach (byte[] byt in alParams)
				size += byt.Length;

			// Create a array of bytes with the full size
			byte[] requestBody;
			requestBody = new byte[size];
			size = 0;

			// Copy the bytes to requestBody
			foreach (byte[] byt in alParams)
			{
				// Throws if a stream part's RequestValue came back null after a read error, because
				// null cannot be enumerated as byte[].
				byt.CopyTo(requestBody, size);
				size += byt.Length;
			}

			return requestBody;
		}
		#endregion

		#region 送信

		/// <summary>SendRequest.便宜的なファイルの投稿メソッド。</summary>
		public bool SendRequest()
		{
			// A malformed URL throws UriFormatException before any parameter is read.
			Uri serverUri = new Uri(_URL);

			byte[] requestBody = GetRequestBody();

			if (requestBody == null || requestBody.Length <= 0)
			{
				throw new Exception("Request message body was empty.");
			}

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(serverUri);
			req.Method = _Method;
			req.AllowWriteStreamBuffering = false;
			string headerContentType = _ContentType;

			if (_boundary.Length > 0)
				headerContentType += "boundary=" + _boundary;

			req.ContentType = headerContentType;
			req.ContentLength = requestBody.Length;
			req.Timeout = 60000;

			// Turn off proxy for faster access
			req.Proxy = null;

			Stream stream = null;

			if (UploadProgressEvent != null)
				UploadProgressEvent(this, string.Format("Connecting to {0}", _serverName));

			// Only WebException is caught here; other exceptions propagate to the caller.
			try { stream = req.GetRequestStream(); }
			catch (WebException ex)
			{
				// A server error that still carries a reply counts as success, and the reply is
				// stored in Response; false means no reply at all.
				if (ex.Response != null)
				{
					_response = ex.Response;
					return true;
				}
				else return false;
			}


			if (UploadProgressEvent != null)
				UploadProgressEvent(this, string.Format("Connection established. Beginning upload."));

			int i, percent;

			try
			{
				// Write the bytes to the stream in 1KB chunks
				for (i = 0; i < requestBody.Length; i += 1024)
				{
					stream.Write(requestBody, i, Math.Min(requestBody.Length - i, 1024));

					// Computed from the offset before this chunk is counted, so 100% is never
					// reported. For example, a 2048-byte body reports 0% and then 50%.
					percent = (int)(((float)i / (float)requestBody.Length) * 100d);

					if (UploadProgressEvent != null)
						UploadProgressEvent(this, string.Format("{0}% Uploaded", percent));
				}
			}
			finally
			{
				// Close the stream
				stream.Close();
			}

			// Get Web response
			try { _response = req.GetResponse(); }
			catch (WebException ex)
			{
				if (ex.Response != null)
				{
					_response = ex.Response;
					return true;
				}
				else return false;
			}

			return true;
		}
		#endregion

		#region Public properties
		public string URL
		{
			get { return _URL; }
			set { _URL = value; }
		}

		public string Boundary
		{
			get { return _boundary; }
			set { _boundary = value; }
		}

		public string Method
		{
			get { return _Method; }
			set { _Method = value; }
		}

		public WebResponse Response { get { return _response; } }
		public string ServerName
		{
			get { return _serverName; }
			set { _serverName = value; }
		}
		#endregion
	}
}
