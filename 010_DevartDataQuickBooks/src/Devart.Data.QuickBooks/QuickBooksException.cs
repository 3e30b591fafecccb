using System.Collections;
using System.Runtime.Serialization;

namespace Devart.Data.QuickBooks
{
	[System.Serializable]
	public sealed class QuickBooksException : System.Data.Common.DbException
	{
		/// <summary>
		/// Leaves ErrorType null, unlike the message-only constructor, which sets it to
		/// "Unexpected".
		/// </summary>
		internal QuickBooksException(string message, System.Exception innerException) : base(message, innerException)
		{
		}

		internal QuickBooksException(string message) : base(message)
		{
			this.ErrorType = "Unexpected";
		}

		internal QuickBooksException(string message, string errorType) : base(message)
		{
			this.ErrorType = errorType;
		}

		/// <summary>
		/// The only constructor that sets Errors; with the others it stays null.
		/// </summary>
		internal QuickBooksException(string message, string errorType, QuickBooksErrorCollection errors) : this(message, errorType)
		{
			this.Errors = errors;
		}

		/// <summary>
		/// Key names here must match those written in GetObjectData, or deserialization throws.
		/// </summary>
		internal QuickBooksException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext context) : base(si, context)
		{
			this.ErrorType = si.GetString("errortype");
			this.Errors = (QuickBooksErrorCollection)si.GetValue("errors", typeof(QuickBooksErrorCollection));
		}

		public string ErrorType
		{ get; private set; }

		public QuickBooksErrorCollection Errors
		{ get; private set; }

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("errortype", this.ErrorType, typeof(System.String));
			info.AddValue("errors", this.Errors, typeof(QuickBooksErrorCollection));
		}
	}

	/// <summary>
	/// Read-only to callers; entries come from the internal constructors and AddError.
	/// </summary>
	[System.Serializable]
	public class QuickBooksErrorCollection : ICollection, System.Runtime.Serialization.ISerializable
	{
		private ArrayList list;

		internal QuickBooksErrorCollection()
		{
			this.list = new ArrayList();
		}

		/// <summary>
		/// A null array makes AddRange throw ArgumentNullException.
		/// </summary>
		internal QuickBooksErrorCollection(QuickBooksError[] errors) : this()
		{
			this.list.AddRange(errors);
		}

		internal QuickBooksErrorCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this()
		{
			// Replaces the empty list created by this() with the stored one.
			this.list = (ArrayList)info.GetValue("errors", typeof(ArrayList));
		}

		public QuickBooksError this[int index]
		{
			get
			{
				return (QuickBooksError)this.list[index];
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			this.list.CopyTo(array, index);
		}

		public int Count
		{
			get
			{
				return this.list.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return this.list.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this.list.SyncRoot;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("errors", this.list, typeof(ArrayList));
		}

		/// <summary>
		/// Returns the zero-based index at which the error was stored.
		/// </summary>
		internal int AddError(QuickBooksError item)
		{
			return this.list.Add(item);
		}
	}

	[System.Serializable]
	public class QuickBooksError : ISerializable
	{
		private int _code;

		private string _message, _detail, _field;

		internal QuickBooksError(int code, string message, string detail, string field)
		{
			Code = code;
			Message = message;
			Detail = detail;
			Field = field;
		}

		/// <summary>
		/// Keys must match those written by GetObjectData below.
		/// </summary>
		internal QuickBooksError(SerializationInfo info, StreamingContext context)
		{
			Code = info.GetInt32("code");
			Message = info.GetString("message");
			Detail = info.GetString("detail");
			Field = info.GetString("field");
		}

		public int Code
		{
			get
			{
				return this._code;
			}

			private set
			{
				this._code = value;
			}
		}

		public string Message
		{
			get
			{
				return this._message;
			}

			private set
			{
				this._message = value;
			}
		}

		public string Detail
		{
			get
			{
				return this._detail;
			}

			private set
			{
				this._detail = value;
			}
		}

		public string Field
		{
			get
			{
				return this._field;
			}

			private set
			{
				this._field = value;
			}
		}

		/// <summary>
		/// Only Message is shown; Code, Detail and Field are left out.
		/// </summary>
		public override string ToString()
		{
			return Message;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("code", this.Code, typeof(int));
			info.AddValue("message", this.Message, typeof(string));
			info.AddValue("detail", this.Detail, typeof(string));
			info.AddValue("field", this.Field, typeof(string));
		}
	}
}
