/*
 * Wraps one native id3lib frame handle. The public constructors create a new native frame that
 * this object owns and deletes when disposed. The internal constructor wraps a frame that already
 * belongs to a tag, so disposing that wrapper leaves the native memory alone. The indexer creates
 * a fresh Field wrapper around the native field pointer on each call, and every named field
 * property below goes through it. Apart from the Dispose path, each member checks the disposed
 * flag before touching the handle.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ZalreDor.ID3
{
	// ID3v2 Frame Wrapper Class
	[DefaultProperty("FrameID")]
	public class Frame: IDisposable
	{
		// P/Invoke
		[DllImport("id3lib")] private static extern IntPtr  ID3Frame_New();
		[DllImport("id3lib")] private static extern IntPtr  ID3Frame_NewID(FrameID id);
		[DllImport("id3lib")] private static extern void    ID3Frame_Delete(IntPtr frame);
		[DllImport("id3lib")] private static extern void    ID3Frame_Clear(IntPtr frame);
		[DllImport("id3lib")] private static extern void    ID3Frame_SetID(IntPtr frame, FrameID id);
		[DllImport("id3lib")] private static extern FrameID ID3Frame_GetID(IntPtr frame);
		[DllImport("id3lib")] private static extern IntPtr  ID3Frame_GetField(IntPtr frame, FieldID name);
		[DllImport("id3lib")] private static extern void    ID3Frame_SetCompression(IntPtr frame, bool comp);
		[DllImport("id3lib")] private static extern bool    ID3Frame_GetCompression(IntPtr frame);

		// Instance state
		private bool			disposed = false;
		private IntPtr			frame = IntPtr.Zero;
		private Tag				attachedTag = null;
		/// <summary>
		/// Decides whether Dispose calls ID3Frame_Delete: false for frames made by the public
		/// constructors, true for frames wrapped by the internal constructor.
		/// </summary>
		private bool			ownedByTag = false;

		// Construction
		public Frame()
		{
			frame = ID3Frame_New();
		}

		// Construction
		public Frame(FrameID FrameID)
		{
			frame = ID3Frame_NewID(FrameID);
		}

		// Internal construction
		internal Frame(IntPtr frame, Tag tag)
		{
			// A frame handed out with a tag is marked as owned, so disposing this wrapper never
			// deletes the native frame.
			this.frame = frame;
			this.attachedTag = tag;
			this.ownedByTag = true;
		}

		// Destructor
        ~Frame()
        {
            // Passing false skips clearing managed references, but an unowned native frame is
            // still deleted.
            Dispose(false);
        }

		// IDisposable implemenation
		protected virtual void Dispose(bool disposeManaged)
		{
			// The flag makes repeated Dispose calls do nothing, so an unowned native frame is
			// deleted at most once.
			if (!disposed)
			{
                if (disposeManaged)
                {
                    attachedTag = null;
                }
            
                // Only frames not owned by a tag are freed here; owned frames are left for their
                // tag to free.
                if (!ownedByTag)
				{
					ID3Frame_Delete(frame);
				}

                // Zeroing the handle after release means a later Unmanaged call cannot hand out
                // the old pointer, because CheckDisposed throws first.
                frame = IntPtr.Zero;
				disposed = true;
			}
		}

		// Checks whether instance has been disposed and throws an exception if it has
		private void CheckDisposed()
		{
			if (disposed)
			{
			    throw new ObjectDisposedException("ZalreDor.ID3.Frame");
			}
		}

		// IDisposable implemenation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		// Gets the unmanaged pointer to the underlying ID3Frame object
        internal IntPtr Unmanaged
        {
            get 
            {
                CheckDisposed();
                return frame;
            }
        }

		// Gets and sets the object to which the frame is attached
		internal Tag AttachedTag
		{
			get 
			{ 
				CheckDisposed();
				return attachedTag; 
			}

			set 
			{ 
				CheckDisposed();
				attachedTag = value; 
			}
		}

		// Gets and sets whether the frame's memory is owned by the 'unmanaged id3tag' framework
		internal bool OwnedByTag
		{
			get 
			{ 
				CheckDisposed();
				return ownedByTag; 
			}

			// Setting this to true stops Dispose from deleting the native frame; setting it to
			// false makes this wrapper delete the frame when disposed.
			set 
			{ 
				CheckDisposed();
				ownedByTag = value; 
			}
		}

		// Clears the frame's contents
        public void Clear()
        {
            CheckDisposed();
            ID3Frame_Clear(frame);
        }

		// Gets and sets the ID3v2 frame ID
        public FrameID FrameID
        {
            get 
            {
                CheckDisposed();
                return ID3Frame_GetID(frame);
            }

            set 
            {
                CheckDisposed();
                ID3Frame_SetID(frame, value);
            }
        }

		// Gets a managed Field object based on the ID3 lib Field pointer
		[System.Runtime.CompilerServices.IndexerName("Field")]
		public Field this[FieldID FieldID]
       	{
            get 
            { 
                CheckDisposed();

                // The frame returns a zero pointer when it has no field with this ID, and the
                // indexer then returns null instead of a wrapper.
                IntPtr field = ID3Frame_GetField(frame, FieldID);
                if (field == IntPtr.Zero)
                {
                    return null;
                }

                // Each call builds a new Field over the same native pointer, so two reads return
                // distinct wrappers that share one field.
                return new Field(field, FieldID); 
            }
        }

		// Gets and sets whether the frame should be compressed
        public bool Compression
        {
            get 
            {
                CheckDisposed();
                return ID3Frame_GetCompression(frame);
            }

            set 
            {
                CheckDisposed();
                ID3Frame_SetCompression(frame, value);
            }
        }

		#region Common Fields

		/// <summary>
		/// Every property in this region delegates to the indexer, so each one returns null when
		/// the frame lacks that field and throws once the frame is disposed.
		/// </summary>
		public Field TextEnc
		{
            get { return this[FieldID.TEXTENC]; }
		}

		public Field Text
		{
            get { return this[FieldID.TEXT]; }
		}

		public Field URL
		{
            get { return this[FieldID.URL]; }
		}

		public Field Data
		{
            get { return this[FieldID.DATA]; }
		}

		public Field Description
		{
            get { return this[FieldID.DESCRIPTION]; }
		}

		public Field Owner
		{
            get { return this[FieldID.OWNER]; }
		}

		public Field Email
		{
            get { return this[FieldID.EMAIL]; }
		}

		public Field Rating
		{
            get { return this[FieldID.RATING]; }
		}

		public Field FileName
		{
            get { return this[FieldID.FILENAME]; }
		}

		public Field Language
		{
            get { return this[FieldID.LANGUAGE]; }
		}

		public Field PictureType
		{
            get { return this[FieldID.PICTURETYPE]; }
		}

		public Field ImageFormat
		{
            get { return this[FieldID.IMAGEFORMAT]; }
		}

		public Field MimeType
		{
            get { return this[FieldID.MIMETYPE]; }
		}

		public Field Counter
		{
            get { return this[FieldID.COUNTER]; }
		}

		public Field ID
		{
            get { return this[FieldID.ID]; }
		}

		public Field VolumeAdj
		{
            get { return this[FieldID.VOLUMEADJ]; }
		}

		public Field NumBits
		{
            get { return this[FieldID.NUMBITS]; }
		}

		public Field VolChgRight
		{
            get { return this[FieldID.VOLCHGRIGHT]; }
		}

		public Field VolChgLeft
		{
            get { return this[FieldID.VOLCHGLEFT]; }
		}

		public Field PeakVolRight
		{
            get { return this[FieldID.PEAKVOLRIGHT]; }
		}

		public Field PeakVolLeft
		{
            get { return this[FieldID.PEAKVOLLEFT]; }
		}

		public Field TimeStampFormat
		{
            get { return this[FieldID.TIMESTAMPFORMAT]; }
		}

		public Field ContentType
		{
            get { return this[FieldID.CONTENTTYPE]; }
		}

		#endregion
	}
}
