using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Runtime.InteropServices;

namespace ZalreDor.ID3
{
	// ID3v2 Field wrapper class
	[DefaultProperty("Value")]
	public class Field: IDisposable
	{
		// P/Invoke
		[DllImport("id3lib")] private static extern void   ID3Field_SetEncoding(IntPtr field, TextEnc enc);
		[DllImport("id3lib")] private static extern TextEnc ID3Field_GetEncoding(IntPtr field);
		[DllImport("id3lib")] private static extern void   ID3Field_Clear(IntPtr field);
		[DllImport("id3lib")] private static extern uint   ID3Field_Size(IntPtr field);
		[DllImport("id3lib")] private static extern uint   ID3Field_GetNumTextItems(IntPtr field);
		[DllImport("id3lib")] private static extern void   ID3Field_SetINT(IntPtr field, uint data);
		[DllImport("id3lib")] private static extern uint   ID3Field_GetINT(IntPtr field);
		[DllImport("id3lib")] private static extern void   ID3Field_SetUNICODE(IntPtr field, [MarshalAs(UnmanagedType.LPWStr)] string data);
		[DllImport("id3lib")] private static extern uint   ID3Field_GetUNICODE(IntPtr field, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, uint maxChars);
		[DllImport("id3lib")] private static extern void   ID3Field_SetASCII(IntPtr field, [MarshalAs(UnmanagedType.LPStr)] string data);
		[DllImport("id3lib")] private static extern uint   ID3Field_GetASCII(IntPtr field, [MarshalAs(UnmanagedType.LPStr)] StringBuilder buffer, uint maxChars);
		[DllImport("id3lib")] private static extern void   ID3Field_SetBINARY(IntPtr field, [MarshalAs(UnmanagedType.LPArray)] byte[] data, uint size);
		[DllImport("id3lib")] private static extern void   ID3Field_GetBINARY(IntPtr field, [MarshalAs(UnmanagedType.LPArray)] byte[] buffer, uint buffLength);
		[DllImport("id3lib")] private static extern void   ID3Field_FromFile(IntPtr field, [MarshalAs(UnmanagedType.LPStr)] string fileName);
		[DllImport("id3lib")] private static extern void   ID3Field_ToFile(IntPtr field, [MarshalAs(UnmanagedType.LPStr)] string fileName);

		// Instance state
		private bool			disposed = false;
		private TextItemIndexer	textItemIndexer = null;
		private IntPtr			field = IntPtr.Zero;
		private FieldID			fieldID;

		// Internal construction
		internal Field (IntPtr field, FieldID fieldID)
		{
			this.field   = field;
			this.fieldID = fieldID;
		}

		// Destructor
        ~Field()
        {
            Dispose(false);
        }

		// Dispose implementation
		protected virtual void Dispose(bool disposeManaged)
		{
			if (!disposed)
			{
                if (disposeManaged)
                {
                    textItemIndexer = null;
                }
            
                // Only the pointer is dropped. No native delete is made for a field, so disposing
                // a Field never frees native memory.
                field = IntPtr.Zero;
				disposed = true;
			}
		}

		// Checks whether instance has been disposed and throws an exception if it has
		private void CheckDisposed()
		{
			if (disposed)
			{
			    throw new ObjectDisposedException("ZalreDor.ID3.Field");
			}
		}

		// IDispose implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		// Gets the unmanaged pointer to the underlying ID3Field object
        internal IntPtr Unmanaged
        {
            get 
            {
                CheckDisposed();
                return field;
            }
        }

		// Gets the type of the field's contents
        public FieldType Type
        {
            get 
            {
				CheckDisposed();
				// The table is indexed by the numeric FieldID value, so its entries must stay in
				// FieldID order. An ID past the end of the table throws IndexOutOfRangeException.
				return fieldMappings[(int) fieldID].FieldType;
            }
        }

		// Clears the field's contents
		public void Clear()
		{
			CheckDisposed();
			ID3Field_Clear(field);
		}

		// Gets the size n bytes of the field
		public uint Size
		{
			get
			{
				CheckDisposed();
				return ID3Field_Size(field);
			}
		}

		// Gets the number of text items in the field, meaningful for string fields
        public uint NumTextItems
        {
            get 
            {
                CheckDisposed();
                return ID3Field_GetNumTextItems(field);
            }
        }

		// Gets and sets the value of the field as an integer
		public uint IntValue
        {
            get 
            {
                CheckDisposed();
                return ID3Field_GetINT(field);
            }

            set
            {
				CheckDisposed();
				ID3Field_SetINT(field, value);
            }
        }

		// Gets the class that can accept an indezer for accessing a specific text item in the field
        public TextItemIndexer TextItem 
		{
            get 
            {
                CheckDisposed();

				if (textItemIndexer == null)
				{
					// One indexer is created on first use and reused after that.
					textItemIndexer = new TextItemIndexer(this);
				}

				return textItemIndexer; 
            }
        } 
        
		// Gets and sets the field as a text string
        public string TextValue
        {
            get 
            {
                CheckDisposed();

				// ISO8859_1 and UTF8 both take the single-byte ASCII path. Only the UTF-16
				// encodings use the wide calls.
				if (DoubleByteEncoding)
				{
					// Size is in bytes and a UTF-16 char takes two, so a 20-byte field gives a
					// 10-char buffer. The capacity is passed as the limit on chars copied.
					StringBuilder buffer = new StringBuilder((int) Size / 2);
					uint charLength = ID3Field_GetUNICODE(field, buffer, (uint) buffer.Capacity);

					// A return of zero chars gives null, not an empty string.
					if (charLength == 0)
					{
						return null;
					}
					else
					{
						// The length is trimmed to the char count the native call reports.
						buffer.Length = (int) charLength;
						return buffer.ToString();
					}
				}
				else
				{
					StringBuilder buffer = new StringBuilder((int) Size);
					uint charLength = ID3Field_GetASCII(field, buffer, (uint) (buffer.Capacity + 1));

					if (charLength == 0)
					{
						return null;
					}
					else
					{
						buffer.Length = (int) charLength;
						return buffer.ToString();
					}
				}
            }

            set
            {
				CheckDisposed();

				if (DoubleByteEncoding)
				{
				    ID3Field_SetUNICODE(field, value);
				}
				else
				{
					ID3Field_SetASCII(field, value);
				}
            }
        }

		// Gets and sets the field as a byte array
        public byte[] BinaryValue 
        {
            get 
            {
                CheckDisposed();
                // The buffer is exactly Size bytes, so an empty field gives a zero-length array.
                byte[] buffer = new byte[(int) Size];
                ID3Field_GetBINARY(field, buffer, (uint) buffer.Length);
                return buffer;
            }

            set
            {
				CheckDisposed();
				// A null array throws NullReferenceException when Length is read.
				ID3Field_SetBINARY(field, value, (uint) value.Length);
            }
        }

		// Returns a C-format string that represents the byte array entered
        public static string BinaryToString(byte[] Bytes)
        {
            // Each byte after the first takes six chars, ", 0xAB". For example {1, 255} becomes
            // "{0x01, 0xFF}", and an empty array becomes "{}".
            StringBuilder sb = new StringBuilder(Bytes.Length * 6);
            bool first = true;

            foreach (byte B in Bytes)
            {
                if (first)
                {
                    sb.AppendFormat("{{0x{0:X2}", B);
                    first = false;
                }
                else
                {
                    sb.AppendFormat(", 0x{0:X2}", B);
                }
            }

            sb.Append(first ? "{}" : "}");

            return sb.ToString();
        }

		// Converts a DateTime structure to a representative string of the local time as UTC
        public static string LocalToTimeStamp(DateTime DateTime)
        {
            // The output has no zone suffix. A local 14:30 at UTC+2 is written as "...T12:30:00".
            return DateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss");
        } 
        
		// Converts a DateTime structure to a representative string of the UTC time
        public static string UTCToTimeStamp(DateTime DateTime)
        {
            // The value is formatted as given, with no conversion, so the caller must pass a time
            // that is already UTC.
            return DateTime.ToString("yyyy-MM-ddTHH:mm:ss");
        }

		// Returns a DateTime structure based on the local time as represented by a UTC time string
        public static DateTime TimeStampToLocal(string TimeStamp)
        {
            // A string without an offset parses with an unspecified kind, which ToLocalTime treats
            // as UTC.
            return DateTime.Parse(TimeStamp).ToLocalTime();
        }

		// Returns a DateTime structure based on the UTC time represented by a UTC time string
        public static DateTime TimeStampToUTC(string TimeStamp)
        {
            // No conversion is done, so this only matches TimeStampToLocal's input when the string
            // carries no offset.
            return DateTime.Parse(TimeStamp);
        }

		// Gets and sets the field value using simple C# data types 
		public object Value
		{
			get
			{
				if (fieldMappings[(int) fieldID].FieldType == FieldType.BINARY)
				{
					return BinaryValue;
				}
				else if (fieldMappings[(int) fieldID].FieldType == FieldType.INTEGER)
				{
					return IntValue;
				}
				else if (fieldMappings[(int) fieldID].FieldType == FieldType.TEXTSTRING && Encoding != TextEnc.NONE)
				{
					// Zero or one item returns a single string. Three items return a string[3]
					// read item by item.
					if (NumTextItems <= 1)
					{
						return TextValue;
					}
					else
					{
						string[] arr = new string[NumTextItems];
						for (int x = 0; x < arr.Length; x++)
						{
							arr[x] = TextItem[x];
						}

						return arr;
					}
				}
				else if (fieldMappings[(int) fieldID].FieldType == FieldType.TEXTSTRING && Encoding == TextEnc.NONE)
				{
					// If the field is a text field with no encoding, then it is an unknown ID3 element and we'll assume it is an integer in IntValue
					return IntValue;
				}

				// Fields mapped to FieldType.NONE fall through and give null.
				return null;
			}

			set
			{
				if (value is string[])
				{
					// Clearing first makes the array replace the existing items rather than append
					// to them.
					Clear();
					foreach (string str in value as string[])
						TextItem.Add(str);
				}
				else if (value is byte[])
				{
					BinaryValue = value as byte[];
				}
				else if (value is int || value is uint || value is long || value is ulong || value is short || value is ushort || value is Int32 || value is UInt32 || value is Int64 || value is UInt64)
				{
					// Convert.ToUInt32 throws OverflowException for values outside the uint range,
					// such as -1 or 5000000000.
					IntValue = Convert.ToUInt32(value);
				}
				else
				{
					// Any other object is stored through ToString, so a null value throws
					// NullReferenceException here.
					TextValue = value.ToString();
				}
			}
		}

		// Gets and sets the encoding used in strings - ID3 Lib will automatically translate between encodings
        public TextEnc Encoding
        {
            get 
            { 
                CheckDisposed();
                return ID3Field_GetEncoding(field); 
            }

            set 
            { 
                CheckDisposed(); 
                ID3Field_SetEncoding(field, value); 
            }
        }

		// Determines if the encoding is single byte based
		public bool SingleByteEncoding 
		{
			get
			{
				CheckDisposed();
				// The non-short-circuit | reads Encoding twice, making two native calls.
				return (Encoding == TextEnc.ISO8859_1 | Encoding == TextEnc.UTF8);
			}
        }

		// Determines if the encoding is double byte based
        public bool DoubleByteEncoding 
		{
			get
			{
				CheckDisposed();
				return (Encoding == TextEnc.UTF16BE | Encoding == TextEnc.UTF16);
			}
        }

		// Reads the contents of a file into the field
        public void FromFile(string FileName)
        {
            CheckDisposed();
            ID3Field_FromFile(field, FileName);
        }

		// Writes the field's contents into a file
        public void ToFile(string FileName)
        {
            CheckDisposed();
            ID3Field_ToFile(field, FileName);
        }

		// Getd the managed type and ID3 lib ID of a field to bind it together
		private static readonly FieldMapping[] fieldMappings = 
		{
			new FieldMapping(FieldID.NOFIELD			, FieldType.NONE),
			new FieldMapping(FieldID.TEXTENC			, FieldType.INTEGER),
			new FieldMapping(FieldID.TEXT				, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.URL				, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.DATA				, FieldType.BINARY),
			new FieldMapping(FieldID.DESCRIPTION		, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.OWNER				, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.EMAIL				, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.RATING				, FieldType.INTEGER),
			new FieldMapping(FieldID.FILENAME			, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.LANGUAGE			, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.PICTURETYPE		, FieldType.INTEGER),
			new FieldMapping(FieldID.IMAGEFORMAT		, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.MIMETYPE			, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.COUNTER			, FieldType.INTEGER),
			new FieldMapping(FieldID.ID					, FieldType.TEXTSTRING),
			new FieldMapping(FieldID.VOLUMEADJ			, FieldType.INTEGER),
			new FieldMapping(FieldID.NUMBITS			, FieldType.INTEGER),
			new FieldMapping(FieldID.VOLCHGRIGHT		, FieldType.INTEGER),
			new FieldMapping(FieldID.VOLCHGLEFT			, FieldType.INTEGER),
			new FieldMapping(FieldID.PEAKVOLRIGHT		, FieldType.INTEGER),
			new FieldMapping(FieldID.PEAKVOLLEFT		, FieldType.INTEGER),
			new FieldMapping(FieldID.TIMESTAMPFORMAT	, FieldType.INTEGER),
			new FieldMapping(FieldID.CONTENTTYPE		, FieldType.INTEGER)
		};

		// Indexing class used to access indidividual items of the field
        public class TextItemIndexer
        {
			// P/Invoke
			[DllImport("id3lib")] private static extern uint ID3Field_GetASCIIItem(IntPtr field, [MarshalAs(UnmanagedType.LPStr)] StringBuilder buffer, uint maxChars, uint itemNum);
			[DllImport("id3lib")] private static extern void ID3Field_AddASCII(IntPtr field, [MarshalAs(UnmanagedType.LPStr)] string data);
			[DllImport("id3lib")] private static extern uint ID3Field_GetUNICODEItem(IntPtr field, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, uint maxChars, uint itemNum);
			[DllImport("id3lib")] private static extern void ID3Field_AddUNICODE(IntPtr field, [MarshalAs(UnmanagedType.LPWStr)] string data);

			// Instance state
			private Field field;

			// Internal construction
			internal TextItemIndexer(Field field)
			{
				this.field = field;
			}

			// Gets the text item at the specific index
			public string this[int Index]
			{
				get
				{
					// The char count is derived from the byte Size the same way TextValue derives
					// it, halved for UTF-16.
					StringBuilder buffer = new StringBuilder((int) field.Size / (field.DoubleByteEncoding ? 2 : 1));
					uint charLength = 0;

					if (field.DoubleByteEncoding)
					{
						charLength = ID3Field_GetUNICODEItem(field.Unmanaged, buffer, (uint) (buffer.Capacity + 1), (uint) Index);
					}
					else
					{
						charLength = ID3Field_GetASCIIItem(field.Unmanaged, buffer, (uint) (buffer.Capacity + 1), (uint) Index);
					}

					// An item index that yields zero chars gives null.
					if (charLength == 0)
					{
						return null;
					}
					else
					{
						return buffer.ToString();
					}
				}
			}
			
			// Adds a text item to the field
			public void Add(string Value)
			{
				// The encoding is read at the time of each call, so set Encoding before adding
				// items.
				if (field.DoubleByteEncoding)
				{
				    ID3Field_AddUNICODE(field.Unmanaged, Value);
				}
				else
				{
					ID3Field_AddASCII(field.Unmanaged, Value);
				}
			}
        }
	}
}
