using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Text;
using System.ComponentModel;

namespace ZalreDor.ID3
{
	/// <summary>
	/// A wrapper class for id3lib's ID3_Tag.
	/// </summary>
	/// <remarks>
	/// Revision 1.5
	/// </remarks>
	public class Tag: IDisposable, IEnumerable
	{
		// Constants
		private const int ID3_TAGHEADERSIZE = 10;

		private CommentsIndexer commentsIndexer;
		private IdentifiersIndexer identifiersIndexer;
		private bool disposed;
		private IntPtr tag;
		
		// ID3_Tag Initialization and Destruction
		[DllImport("id3lib", EntryPoint="ID3Tag_New")]
		private static extern IntPtr ID3Tag_New();

		[DllImport("id3lib", EntryPoint="ID3Tag_Delete")]
		private static extern void ID3Tag_Delete(IntPtr tag);

		// ID3_Tag Standard Methods
		[DllImport("id3lib", EntryPoint="ID3Tag_Clear")]
		private static extern void ID3Tag_Clear(IntPtr tag);

		[DllImport("id3lib", EntryPoint="ID3Tag_GetMp3HeaderInfo")]
		private static extern IntPtr ID3Tag_GetMp3HeaderInfo(IntPtr tag);

		[DllImport("id3lib", EntryPoint="ID3Tag_HasChanged")]
		private static extern bool ID3Tag_HasChanged(IntPtr tag);

		[DllImport("id3lib", EntryPoint="ID3Tag_SetUnsync")]
		private static extern void ID3Tag_SetUnsync(IntPtr tag, bool unsync);

		[DllImport("id3lib", EntryPoint="ID3Tag_SetExtendedHeader")]
		private static extern void ID3Tag_SetExtendedHeader(IntPtr tag, bool ext);

		[DllImport("id3lib", EntryPoint="ID3Tag_SetPadding")]
		private static extern void ID3Tag_SetPadding(IntPtr tag, bool pad);

		// ID3_Frame Methods
		[DllImport("id3lib", EntryPoint="ID3Tag_AddFrame")]
		private static extern void ID3Tag_AddFrame(IntPtr tag, IntPtr frame);

		[DllImport("id3lib", EntryPoint="ID3Tag_AttachFrame")]
		private static extern bool ID3Tag_AttachFrame(IntPtr tag, IntPtr frame);

        [DllImport("id3lib", EntryPoint = "ID3Tag_AddFrames")]
        private static extern bool ID3Tag_AddFrames(IntPtr tag, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] frames, uint nFrames);

		[DllImport("id3lib", EntryPoint="ID3Tag_RemoveFrame")]
		private static extern IntPtr ID3Tag_RemoveFrame(IntPtr tag, IntPtr frame);

		// I/O
		[DllImport("id3lib", EntryPoint="ID3Tag_Parse")]
        private static extern Error ID3Tag_Parse(IntPtr tag, [MarshalAs(UnmanagedType.LPArray, SizeConst = ID3_TAGHEADERSIZE)] byte[] header, [MarshalAs(UnmanagedType.LPArray)] byte[] buffer);

		[DllImport("id3lib", EntryPoint="ID3Tag_Link")]
        private static extern uint ID3Tag_Link(IntPtr tag, [MarshalAs(UnmanagedType.LPStr)] string fileName);

		[DllImport("id3lib", EntryPoint="ID3Tag_LinkWithFlags")]
        private static extern uint ID3Tag_LinkWithFlags(IntPtr tag, [MarshalAs(UnmanagedType.LPStr)] string fileName, Tag.Type Flags);

		[DllImport("id3lib", EntryPoint="ID3Tag_Update")]
		private static extern Error ID3Tag_Update(IntPtr tag);

		[DllImport("id3lib", EntryPoint="ID3Tag_UpdateByTagType")]
		private static extern Error ID3Tag_UpdateByTagType(IntPtr tag, Tag.Type Flags);

		[DllImport("id3lib", EntryPoint="ID3Tag_Strip")]
		private static extern Error ID3Tag_Strip(IntPtr tag, Tag.Type Flags);

		// Lookup Method
		[DllImport("id3lib", EntryPoint="ID3Tag_FindFrameWithID")]
		private static extern IntPtr ID3Tag_FindFrameWithID(IntPtr tag, FrameID id);

		[DllImport("id3lib", EntryPoint="ID3Tag_FindFrameWithINT")]
		private static extern IntPtr ID3Tag_FindFrameWithINT(IntPtr tag, FrameID id, FieldID fld, uint data);

        [DllImport("id3lib", EntryPoint = "ID3Tag_FindFrameWithASCII")]
        private static extern IntPtr ID3Tag_FindFrameWithASCII(IntPtr tag, FrameID id, FieldID fld, [MarshalAs(UnmanagedType.LPStr)] string data);

        [DllImport("id3lib", EntryPoint = "ID3Tag_FindFrameWithUNICODE")]
        private static extern IntPtr ID3Tag_FindFrameWithUNICODE(IntPtr tag, FrameID id, FieldID fld, [MarshalAs(UnmanagedType.LPWStr)] string data);


		// Inspector Methods
		[DllImport("id3lib", EntryPoint="ID3Tag_NumFrames")]
		private static extern uint ID3Tag_NumFrames(IntPtr tag);

		[DllImport("id3lib", EntryPoint="ID3Tag_HasTagType")]
		private static extern bool ID3Tag_HasTagType(IntPtr tag, Tag.Type Type);

        /// <summary>
        /// Access to the unmanaged pointer to the id3lib tag.
        /// </summary>
        internal IntPtr Unmanaged
        {
            get
            {
                // Internal callers get the raw handle. After disposal this throws rather than
                // returning the zeroed pointer.
                this.CheckDisposed();
                return this.tag;
            }
        }

		/// <summary>
		/// Creates a new ID3 tag.
		/// </summary>
		public Tag()
		{
			this.tag = Tag.ID3Tag_New();
		}

		/// <summary>
		/// Creates a new ID3 tag and links it to the file at the given path.
		/// </summary>
		/// <param name="FileName">The path to the file to link to.</param>
		public Tag(string FileName)
		{
			this.tag = Tag.ID3Tag_New();
			// The result of Link is discarded, so the constructor reports no link outcome. Call
			// Link directly to see it.
			Tag.ID3Tag_Link(this.tag, FileName);
		}

		~Tag()
		{
			// Only the native tag is released from here. Managed fields are left to the garbage
			// collector.
			this.Dispose(false);
		}

		/// <summary>
		/// Disposes the instance.
		/// </summary>
		/// <param name="disposeManaged">Determines whether to dispose managed resources.</param>
		protected virtual void Dispose(bool disposeManaged)
		{
			// The disposed flag makes repeated calls a no-op, so the native tag is deleted at most
			// once.
			if (!this.disposed)
			{
				if (disposeManaged)
				{
					this.commentsIndexer = null;
				}
				// The native tag is deleted on both paths, because the finalizer (disposeManaged
				// false) is the only release when Dispose is never called.
				Tag.ID3Tag_Delete(this.tag);
				// Zeroing the handle leaves no stale native pointer in the field. Members that
				// call CheckDisposed throw ObjectDisposedException instead of reaching it.
				this.tag = IntPtr.Zero;
				this.disposed = true;
			}
		}

		private void CheckDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException("ZalreDor.ID3.Tag");
			}
		}

		/// <summary>
		/// Cleans up the instance by deleting the underlying tag instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			// The native tag is already gone, so the finalizer would have nothing left to release.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Returns a string representation of the instance.
		/// </summary>
		/// <returns>A string representation of the tag.</returns>
		public override string ToString()
		{
			this.CheckDisposed();
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}: {1} frame(s)\n", this.GetType(), this.NumFrames);
			// Each property below runs its own frame lookup, so only values present in the tag are
			// listed.
			if (this.Group != null)
			{
				sb.AppendFormat("  Group:          {0}\n", this.Group);
			}
			if (this.Title != null)
			{
				sb.AppendFormat("  Title:          {0}\n", this.Title);
			}
			if (this.SubTitle != null)
			{
				sb.AppendFormat("  SubTitle:       {0}\n", this.SubTitle);
			}
			if (this.Album != null)
			{
				sb.AppendFormat("  Album:          {0}\n", this.Album);
			}
			if (this.Track != null)
			{
				sb.AppendFormat("  Track:          {0}\n", this.Track);
			}
			if (this.SetSubTitle != null)
			{
				sb.AppendFormat("  SetSubTitle:    {0}\n", this.SetSubTitle);
			}
			if (this.ISRC != null)
			{
				sb.AppendFormat("  ISRC:           {0}\n", this.ISRC);
			}
			if (this.Identifiers != null)
			{
				sb.AppendFormat("  Identifiers:    {0}\n", this.Identifiers);
			}
			if (this.Artist != null)
			{
				sb.AppendFormat("  Artist:         {0}\n", this.Artist);
			}
			if (this.Band != null)
			{
				sb.AppendFormat("  Band:           {0}\n", this.Band);
			}
			if (this.Conductor != null)
			{
				sb.AppendFormat("  Conductor:      {0}\n", this.Conductor);
			}
			if (this.MixArtist != null)
			{
				sb.AppendFormat("  MixArtist:      {0}\n", this.MixArtist);
			}
			if (this.Lyricist != null)
			{
				sb.AppendFormat("  Lyricist:       {0}\n", this.Lyricist);
			}
			if (this.Composer != null)
			{
				sb.AppendFormat("  Composer:       {0}\n", this.Composer);
			}
			if (this.Publisher != null)
			{
				sb.AppendFormat("  Publisher:      {0}\n", this.Publisher);
			}
			if (this.Year != null)
			{
				sb.AppendFormat("  Year:           {0}\n", this.Year);
			}
			if (this.Released != null)
			{
				sb.AppendFormat("  Released:       {0}\n", this.Released);
			}
			if (this.Tagged != null)
			{
				sb.AppendFormat("  Tagged:         {0}\n", this.Tagged);
			}
			// BPM, Length, Delay and PlayCount report -1 when their frame is missing, so -1 is
			// skipped here.
			if (this.BPM != -1)
			{
				sb.AppendFormat("  BPM:            {0}\n", this.BPM);
			}
			if (this.Length != -1)
			{
				sb.AppendFormat("  Length:         {0}\n", this.Length);
			}
			if (this.Language != null)
			{
				sb.AppendFormat("  Language:       {0}\n", this.Language);
			}
			if (this.Languages != null)
			{
				sb.AppendFormat("  Languages:      {0}\n", String.Join(", ", this.Languages));
			}
			if (this.Genre != null)
			{
				sb.AppendFormat("  Genre:          {0}\n", this.Genre);
			}
			if (this.Genres != null)
			{
				sb.AppendFormat("  Genres:         {0}\n", String.Join(", ", this.Genres));
			}
			if (this.Delay != -1)
			{
				sb.AppendFormat("  Delay:          {0}\n", this.Delay);
			}
			if (this.PlayCount != -1)
			{
				sb.AppendFormat("  PlayCount:      {0}\n", this.PlayCount);
			}
			if (this.FindFrame(FrameID.POPULARIMETER) != null)
			{
				ArrayList popularimeters = new ArrayList();
				// The enumerator yields a new Frame wrapper for every frame in the tag. Wrappers
				// that are not kept for the popularimeter listing are disposed as soon as they are
				// passed over. The kept ones stay live until their fields are printed below.
				foreach (Frame frm in this)
				{
					if (frm.FrameID == FrameID.POPULARIMETER)
					{
						popularimeters.Add(frm);
					}
					else
					{
						frm.Dispose();
					}
				}
				sb.AppendFormat("  Popularimeters: {0}\n", popularimeters.Count);
				foreach (Frame popm in popularimeters)
				{
					sb.AppendFormat("                    {0}: Rating: {1}, PlayCount: {2}\n", popm.Email.TextValue, popm.Rating.IntValue, popm.Counter.IntValue);
				}
			}
			if (this.PictureData != null)
			{
				// A picture frame with no MIME type is listed as "image/".
				sb.AppendFormat("  Picture:        {0}: {1} bytes\n", (this.PictureMimeType == null ? "image/" : this.PictureMimeType), this.PictureData.Length);
			}
			if (this.Comment != null)
			{
				sb.AppendFormat("  Comment:        {0}\n", this.Comment);
			}
			if (this.Comments != null)
			{
				sb.AppendFormat("  Comments:       {0}\n", this.Comments);
			}
			if (this.Lyrics != null)
			{
				sb.AppendFormat("  Lyrics:         {0}\n", this.Lyrics);
			}
			return sb.ToString();
		}

        /// <summary>
        /// Clears the tag.
        /// </summary>
        public void Clear()
        {
            this.CheckDisposed();
            Tag.ID3Tag_Clear(this.tag);
        }



		/// <summary>
		/// Gets whether the contents of the tag have been changed.
		/// </summary>
		public bool HasChanged
		{
			get
			{
				this.CheckDisposed();
				return Tag.ID3Tag_HasChanged(this.tag);
			}
		}

		/// <summary>
		/// Sets whether the unsynchronization scheme is applied when writing to a file.
		/// </summary>
		/// <value>
		/// true to apply the unsynchronization scheme; otherwise, false.
		/// </value>
		public bool Unsync
		{
			set
			{
				this.CheckDisposed();
				Tag.ID3Tag_SetUnsync(this.tag, value);
			}
		}

		/// <summary>
		/// Sets whether the extended header will be written when updating a file.
		/// </summary>
		/// <value>
		/// true to write an extended header; otherwise, false.
		/// </value>
		public bool ExtendedHeader
		{
			set
			{
				this.CheckDisposed();
				Tag.ID3Tag_SetExtendedHeader(this.tag, value);
			}
		}

		/// <summary>
		/// Sets whether additional bytes will be allocated for padding when updating a file. Enabling padding does not specify whether those bytes are prepended or appended to an assumed sizeof(ID3v2+tag). By default(unspecified), the bytes will be allocated after an assumed ID3v2 block.
		/// </summary>
		/// <value>
		/// true to allocate additional padding; otherwise, false.
		/// </value>
		public bool Padding
		{
			set
			{
				this.CheckDisposed();
				Tag.ID3Tag_SetPadding(this.tag, value);
			}
		}

		/// <summary>
		/// Adds a pre-existing frame to the tag. The tag takes ownership of the frame.
		/// </summary>
		/// <param name="Frame">The frame to add to the tag.</param>
		public void AddFrame(Frame Frame)
		{
			this.CheckDisposed();
			Tag.ID3Tag_AddFrame(this.tag, Frame.Unmanaged);
			// Unlike AttachFrame, this leaves OwnedByTag untouched.
			Frame.AttachedTag = this;
		}

		/// <summary>
		/// Attaches a pre-existing frame to the tag. The attach method does not take ownership of the frame, so you are responsible for its deletion.
		/// </summary>
		/// <param name="Frame">The frame to attach to the tag.</param>
		/// <remarks>
		/// You need to call Tag.RemoveFrame to detach the frame from the tag prior to its deletion.
		/// </remarks>
		public void AttachFrame(Frame Frame)
		{
			this.CheckDisposed();
			// The frame's native pointer is attached to the native tag before the wrapper's flags
			// are set.
			Tag.ID3Tag_AttachFrame(this.tag, Frame.Unmanaged);
			Frame.OwnedByTag = true;
			Frame.AttachedTag = this;
		}

		/// <summary>
		/// Adds an array of pre-existing frames to the tag. The tag does NOT take ownership of the frame.
		/// </summary>
		/// <param name="Frames">An array of frames to add to the tag.</param>
        public void AddFrames(Frame[] Frames)
        {
            this.CheckDisposed();
            IntPtr[] frmPtrs = new IntPtr[Frames.Length];
            uint n = 0;
            foreach (Frame frm in Frames)
            {
                // After the loop n equals Frames.Length. The pointer array is filled before the
                // native call, and AttachedTag is set only after it.
                frmPtrs[n++] = frm.Unmanaged;
            }
            Tag.ID3Tag_AddFrames(this.tag, frmPtrs, n);
            foreach (Frame frm in Frames)
            {
                frm.AttachedTag = this;
            }
        }

		/// <summary>
		/// Removes a frame from the tag. The frame is returned and the caller is responsible for its deletion.
		/// </summary>
		/// <param name="Frame">The frame to remove from the tag.</param>
		/// <returns>The frame which has been removed from the tag.</returns>
		public Frame RemoveFrame(Frame Frame)
		{
			this.CheckDisposed();
			Tag.ID3Tag_RemoveFrame(this.tag, Frame.Unmanaged);
			// Clearing OwnedByTag and AttachedTag hands the wrapper back to the caller, who must
			// dispose it, as RemoveFrames does.
			Frame.OwnedByTag = false;
			Frame.AttachedTag = null;
			return Frame;
		}

		/// <summary>
		/// Parses an array of bytes containing ID3 tag data.
		/// </summary>
		/// <param name="Header">10 bytes of data which represent the ID3 tag header.</param>
		/// <param name="Buffer">Bytes of data not including the ID3 tag header.</param>
		/// <returns>An Error value.</returns>
		public Error Parse(byte[] Header, byte[] Buffer)
		{
			this.CheckDisposed();
			// Header is declared with a fixed size of ID3_TAGHEADERSIZE (10) bytes. Buffer holds
			// the data that follows the header.
			return Tag.ID3Tag_Parse(this.tag, Header, Buffer);
		}

		/// <summary>
		/// Links the tag to a file.
		/// </summary>
		/// <param name="FileName">The file name to link to.</param>
		/// <returns>The result of the file parse operation.</returns>
		/// <remarks>
		/// Will cause the tag to parse and construct frames for the specified TagType(s) if data is found in the file. If existing frames are found in the tag object, new ones will be appended to the end if possible. The tag type(s) to attempt a parse for are defaulted to ID3TT_ID3.Link must be called before the tag can call its Update method.
		/// </remarks>
		public uint Link(string FileName)
		{
			this.CheckDisposed();
			return Tag.ID3Tag_Link(this.tag, FileName);
		}

		/// <summary>
		/// Links the tag to a file.
		/// </summary>
		/// <param name="FileName">The file name to link to.</param>
		/// <param name="Flags">A combination of Tag.Type values.</param>
		/// <returns>The result of the file parse operation.</returns>
		/// <remarks>
		/// Will cause the tag to parse and construct frames for the specified TagType(s) if data is found in the file. If existing frames are found in the tag object, new ones will be appended to the end if possible. Link must be called before the tag can call its Update method.
		/// </remarks>
		public uint Link(string FileName, Tag.Type Flags)
		{
			this.CheckDisposed();
			return Tag.ID3Tag_LinkWithFlags(this.tag, FileName, Flags);
		}

		/// <summary>
		/// Writes a new ID3 tag to the end of the file, or if the file already contains an ID3 tag, it is overwritten in place.
		/// </summary>
		/// <returns>Returns ID3E_NoData if the tag is empty, ID3E_NoFile if the tag was not Link'ed to an existing file, ID3E_NoError if the update was successful.</returns>
		public Error Update()
		{
			this.CheckDisposed();
			return Tag.ID3Tag_Update(this.tag);
		}

		/// <summary>
		/// Writes a new ID3 tag to the end of the file, but unlike Tag.Update(), it is specifically ID3v1 or ID3v2 based on the value supplied in the flags parameter.
		/// </summary>
		/// <param name="Flags">A combination of Tag.Type values.</param>
		/// <returns>Returns ID3E_NoData if the tag is empty, ID3E_NoFile if the tag was not Link'ed to an existing file, ID3E_NoError if the update was successful.</returns>
		/// <remarks>
		/// Note that is you attempt to write an ID3v2 tag when an ID3v1 tag already exists, some players may not recognize the ID3v2 tag. If you call this method after linking to the file, the ID3v1 tag will not be deleted only replaced with the ID3v2 tag.
		/// </remarks>
		public Error Update(Tag.Type Flags)
		{
			this.CheckDisposed();
			return Tag.ID3Tag_UpdateByTagType(this.tag, Flags);
		}

		/// <summary>
		/// If the filename property has been set, this method opens that file and scans backwards from the end of the file for an Tag.Type.ID3 tag. If it finds one, it truncates the file, effectively removing the tag. Since ID3v2 tags are now prepended to an mp3 file (from ID3v1 which are always appended), this method will scan the beginning of the file for an ID3v2 tag and remove it if found.
		/// </summary>
		/// <returns>Returns ID3E_NoFile if the tag was not Link'ed to an existing file, ID3E_NoError otherwise.</returns>
		public Error Strip()
		{
			this.CheckDisposed();
			// Tag.Type.All has every bit set (0xFFFFFFFF), so every tag type is requested for
			// stripping.
			return Tag.ID3Tag_Strip(this.tag, Tag.Type.All);
		}

		/// <summary>
		/// If the filename property has been set, this method opens that file and scans for ID3 tags of the Tag.Type(s) present in the Flags parameter. If it finds any, it truncates the file, effectively removing the tag. This method will also remove a prepended ID3v2 tag from the file, if found.
		/// </summary>
		/// <param name="Flags">A combination of Tag.Type values</param>
		/// <returns>Returns ID3E_NoFile if the tag was not Link'ed to an existing file, ID3E_NoError otherwise.</returns>
		public Error Strip(Tag.Type Flags)
		{
			this.CheckDisposed();
			return Tag.ID3Tag_Strip(this.tag, Flags);
		}

		/// <summary>
		/// Finds the first frame with the specified FrameID.
		/// </summary>
		/// <param name="FrameID">The FrameID to find.</param>
		/// <returns>The first frame with the specified FrameID or null.</returns>
		public Frame FindFrame(FrameID FrameID)
		{
			this.CheckDisposed();
			IntPtr frame = Tag.ID3Tag_FindFrameWithID(this.tag, FrameID);
			if (frame == IntPtr.Zero)
			{
				return null;
			}
			return new Frame(frame, this);
		}

		/// <summary>
		/// Finds the frame with the given FrameID with the first matching binary field with the specified data.
		/// </summary>
		/// <param name="FrameID">The FrameID to find.</param>
		/// <param name="FieldID">The binary field to access.</param>
		/// <param name="Data">The byte data to find.</param>
		/// <returns>The first matching frame or null.</returns>
		public Frame FindFrame(FrameID FrameID, FieldID FieldID, uint Data)
		{
			this.CheckDisposed();
			IntPtr frame = Tag.ID3Tag_FindFrameWithINT(this.tag, FrameID, FieldID, Data);
			if (frame == IntPtr.Zero)
			{
				return null;
			}
			return new Frame(frame, this);
		}

		/// <summary>
		/// Finds the frame with the given FrameID with the first matching ASCII field with the specified data.
		/// </summary>
		/// <param name="FrameID">The FrameID to find.</param>
		/// <param name="FieldID">The ASCII field to access.</param>
		/// <param name="Data">The ASCII data to find.</param>
		/// <returns>The first matching frame or null.</returns>
		public Frame FindFrame(FrameID FrameID, FieldID FieldID, string Data)
		{
			this.CheckDisposed();
			// A plain string lookup goes through the ASCII entry point.
			return this.FindFrame(FrameID, FieldID, Data, false);
		}

		/// <summary>
		/// Finds the frame with the given FrameID with the first matching UNICODE field with the specified data.
		/// </summary>
		/// <param name="FrameID">The FrameID to find.</param>
		/// <param name="FieldID">The UNICODE field to access.</param>
		/// <param name="Data">The UNICODE data to find.</param>
        /// <param name="Unicode">True if working with a Unicode string</param>
		/// <returns>The first matching frame or null.</returns>
        public Frame FindFrame(FrameID FrameID, FieldID FieldID, string Data, bool Unicode)
        {
            this.CheckDisposed();
            IntPtr frame = IntPtr.Zero;
            // Unicode data is marshalled as LPWStr. Otherwise the string goes through the LPStr
            // (ANSI) entry point.
            if (Unicode)
            {
                frame = Tag.ID3Tag_FindFrameWithUNICODE(this.tag, FrameID, FieldID, Data);
            }
            else
            {
                frame = Tag.ID3Tag_FindFrameWithASCII(this.tag, FrameID, FieldID, Data);
            }
            if (frame == IntPtr.Zero)
            {
                return null;
            }
            return new Frame(frame, this);
        }

		/// <summary>
		/// Gets the number of frames attached to the tag.
		/// </summary>
		public int NumFrames
		{
			get
			{
				this.CheckDisposed();
				return (int)Tag.ID3Tag_NumFrames(this.tag);
			}
		}

		/// <summary>
		/// Determines whether the tag has the specified Tag.Type.
		/// </summary>
		/// <param name="Type">The type to determine.</param>
		/// <returns>true if the tag has the specified Tag.Type; otherwise false.</returns>
		public bool HasTagType(Tag.Type Type)
		{
			this.CheckDisposed();
			return Tag.ID3Tag_HasTagType(this.tag, Type);
		}



		/// <summary>
		/// Finds the first frame with one of the specified FrameIDs.
		/// </summary>
		/// <param name="FrameIDs">The array of FrameIDs to find.</param>
		/// <returns>The first frame with one of the specified FrameIDs or null.</returns>
		public Frame FindFrame(params FrameID[] FrameIDs)
		{
			this.CheckDisposed();
			Frame frame = null;
			// The first hit follows the order of the argument list, not the order of frames in the
			// tag. An empty list returns null.
			foreach (FrameID FrameID in FrameIDs)
			{
				frame = this.FindFrame(FrameID);
				if (frame != null)
				{
					break;
				}
			}
			return frame;
		}

		/// <summary>
		/// Gets the MPEG Header Info.
		/// </summary>
		public Mp3HeaderInfo Mp3HeaderInfo
		{
			get
			{
				this.CheckDisposed();
				IntPtr headerInfo = Tag.ID3Tag_GetMp3HeaderInfo(tag);
				if (headerInfo == IntPtr.Zero)
				{
					return null;
				}
				// PtrToStructure copies the native struct into a new managed object. Null is
				// returned when the native call reports no header info.
				return Marshal.PtrToStructure(headerInfo, typeof(Mp3HeaderInfo)) as Mp3HeaderInfo;
			}
		}

		/// <summary>
		/// Removes all frames of the given FrameID.
		/// </summary>
		/// <param name="FrameID">The FrameID to remove.</param>
		public void RemoveFrames(FrameID FrameID)
		{
			this.CheckDisposed();
			Frame frame = null;
			// FindFrame returns the first remaining match, so the loop ends once the last frame of
			// this ID has been removed. Each removed frame is disposed here because the tag no
			// longer holds it.
			while ((frame = this.FindFrame(FrameID)) != null)
			{
				this.RemoveFrame(frame).Dispose();
			}
		}

		/// <summary>
		/// Removes all frames with any of the specified FrameIDs.
		/// </summary>
		/// <param name="FrameIDs">The FrameID to remove.</param>
		public void RemoveFrames(params FrameID[] FrameIDs)
		{
			this.CheckDisposed();
			foreach (FrameID frameID in FrameIDs)
			{
				this.RemoveFrames(frameID);
			}
		}

        public void SetFrameArray(FrameID frameId, string[] value)
        {
            this.CheckDisposed();
            // Every frame with this ID is removed first, so the setter replaces rather than
            // appends. A null or empty array leaves the tag with no such frame at all.
            this.RemoveFrames(frameId);
            if (value != null && value.Length > 0)
            {
                Frame frm = new Frame(frameId);
                frm.Text.Value = value;
                // AttachFrame sets OwnedByTag on the new wrapper, and RemoveFrame clears it again.
                this.AttachFrame(frm);
            }
        }

        public void SetFrameText(FrameID frameId, string value)
        {
            this.CheckDisposed();
            // Setting replaces all frames of this ID. Null or an empty string only removes them,
            // so reading back then gives null.
            this.RemoveFrames(frameId);
            if (value != null && value.Length > 0)
            {
                Frame frm = new Frame(frameId);
                frm.Text.TextValue = value;
                this.AttachFrame(frm);
            }
        }

        public void SetFrameLocal(FrameID frameId, DateTime value)
        {
            // The date is converted to timestamp text by Field.LocalToTimeStamp and then stored
            // through SetFrameText, so the usual replace and remove rules apply.
            this.SetFrameText(frameId, Field.LocalToTimeStamp(value));

        }

        public void SetFrameUTC(FrameID frameId, DateTime value)
        {
            this.SetFrameText(frameId, Field.UTCToTimeStamp(value));
        }

        public void SetFrameInt(FrameID frameId, int value)
        {
            // -1 is the "absent" marker shared with RetrieveFrameInt, so it removes the frame
            // instead of writing the text "-1". Any other value, e.g. 120, is stored as the text
            // "120".
            if (value == -1)
            {
                this.SetFrameText(frameId, null);
            }
            else
            {
                this.SetFrameText(frameId, value.ToString());
            }
        }

        public string[] RetrieveFrameArray(FrameID frameId)
        {
            this.CheckDisposed();
            Frame frm = this.FindFrame(frameId);
            if (frm != null && frm.Text != null)
            {
                // Value gives a single item as a string, not as an array.
                object value = frm.Text.Value;
                return value is string ? new string[] { (string) value } : value as string[];
            }
            return null;
        }

        public string RetrieveFrameText(FrameID frameId)
        {
            this.CheckDisposed();
            Frame frm = this.FindFrame(frameId);
            if (frm != null && frm.Text != null)
            {
                return frm.Text.TextValue;
            }
            return null;
        }

        public DateTime RetrieveFrameLocal(FrameID frameId)
        {
            string value = this.RetrieveFrameText(frameId);
            if (value != null && value.Length > 0)
            {
                return Field.TimeStampToLocal(value);
            }
            // DateTime.MinValue stands for a missing or empty frame.
            return DateTime.MinValue;
        }

        public DateTime RetrieveFrameUTC(FrameID frameId)
        {
            string value = this.RetrieveFrameText(frameId);
            if (value != null && value.Length > 0)
            {
                return Field.TimeStampToUTC(value);
            }
            // DateTime.MinValue stands for a missing or empty frame.
            return DateTime.MinValue;
        }

        public int RetrieveFrameInt(FrameID frameId)
        {
            string value = this.RetrieveFrameText(frameId);
            if (value != null && value.Length > 0)
            {
                // Int32.Parse throws FormatException on non-numeric text such as "120bpm" and
                // OverflowException beyond the Int32 range. Only a missing or empty frame maps to
                // -1.
                return Int32.Parse(value);
            }
            return -1;
        }

		/// <summary>
		/// Each singular/plural pair (Artist/Artists, Band/Bands, Genre/Genres, Mood/Moods,
		/// Language/Languages, Lyricist/Lyricists, Composer/Composers, Conductor/Conductors,
		/// MixArtist/MixArtists) reads and writes the same frame ID. Setting either member replaces
		/// whatever the other wrote.
		/// </summary>
		[Category("Involved Persons")]
		[Description("Lead artist/Lead performer/Soloist/Performing group")]
		public string[] Artists
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.LEADARTIST);
			}
			set
			{
				this.SetFrameArray(FrameID.LEADARTIST, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Lead artist/Lead performer/Soloist/Performing group")]
		public string Artist
		{
			get
			{
				return this.RetrieveFrameText(FrameID.LEADARTIST);
			}
			set
			{
				this.SetFrameText(FrameID.LEADARTIST, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Band/Orchestra/Accompaniment")]
		public string[] Bands
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.BAND);
			}
			set
			{
				this.SetFrameArray(FrameID.BAND, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Band/Orchestra/Accompaniment")]
		public string Band
		{
			get
			{
				return this.RetrieveFrameText(FrameID.BAND);
			}
			set
			{
				this.SetFrameText(FrameID.BAND, value);
			}
		}

		public string Album
		{
			get
			{
				return this.RetrieveFrameText(FrameID.ALBUM);
			}
			set
			{
				this.SetFrameText(FrameID.ALBUM, value);
			}
		}

		[Category("Track Identification")]
		[Description("Title/Songname/Content description")]
		public string Title
		{
			get
			{
				return this.RetrieveFrameText(FrameID.TITLE);
			}
			set
			{
				this.SetFrameText(FrameID.TITLE, value);
			}
		}

		[Category("Content Description")]
		[Description("Year")]
		public string Year
		{
			get
			{
				return this.RetrieveFrameText(FrameID.YEAR);
			}
			set
			{
				this.SetFrameText(FrameID.YEAR, value);
			}
		}

		public string Track
		{
			get
			{
				return this.RetrieveFrameText(FrameID.TRACKNUM);
			}
			set
			{
				this.SetFrameText(FrameID.TRACKNUM, value);
			}
		}

		[Category("Track Identification")]
		[Description("Content group description")]
		public string Group
		{
			get
			{
				return this.RetrieveFrameText(FrameID.CONTENTGROUP);
			}
			set
			{
				this.SetFrameText(FrameID.CONTENTGROUP, value);
			}
		}

		[Category("Content Description")]
		[Description("Content type(s)/genre(s)")]
		public string Genre
		{
			get
			{
				return this.RetrieveFrameText(FrameID.CONTENTTYPE);
			}
			set
			{
				this.SetFrameText(FrameID.CONTENTTYPE, value);
			}
		}

		[Category("Content Description")]
		[Description("Content type(s)/genre(s)")]
		public string[] Genres
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.CONTENTTYPE);
			}
			set
			{
				this.SetFrameArray(FrameID.CONTENTTYPE, value);
			}
		}

		[Category("Content Description")]
		[Description("Mood(s)")]
		public string Mood
		{
			get
			{
				return this.RetrieveFrameText(FrameID.MOOD);
			}
			set
			{
				this.SetFrameText(FrameID.MOOD, value);
			}
		}

		[Category("Content Description")]
		[Description("Mood(s)")]
		public string[] Moods
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.MOOD);
			}
			set
			{
				this.SetFrameArray(FrameID.MOOD, value);
			}
		}

		public string Lyrics
		{
			get
			{
				return this.RetrieveFrameText(FrameID.UNSYNCEDLYRICS);
			}
			set
			{
				this.SetFrameText(FrameID.UNSYNCEDLYRICS, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Lyricist/Text writer")]
		public string[] Lyricists
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.LYRICIST);
			}
			set
			{
				this.SetFrameArray(FrameID.LYRICIST, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Lyricist/Text writer")]
		public string Lyricist
		{
			get
			{
				return this.RetrieveFrameText(FrameID.LYRICIST);
			}
			set
			{
				this.SetFrameText(FrameID.LYRICIST, value);
			}
		}

		[Category("Track Identification")]
		[Description("Subtitle/Description refinement")]
		public string SubTitle
		{
			get
			{
				return this.RetrieveFrameText(FrameID.SUBTITLE);
			}
			set
			{
				this.SetFrameText(FrameID.SUBTITLE, value);
			}
		}

		[Category("Track Identification")]
		[Description("Set subtitle")]
		public string SetSubTitle
		{
			get
			{
				return this.RetrieveFrameText(FrameID.SETSUBTITLE);
			}
			set
			{
				this.SetFrameText(FrameID.SETSUBTITLE, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Publisher/Label")]
		public string Publisher
		{
			get
			{
				return this.RetrieveFrameText(FrameID.PUBLISHER);
			}
			set
			{
				this.SetFrameText(FrameID.PUBLISHER, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Composer/Writer")]
		public string[] Composers
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.COMPOSER);
			}
			set
			{
				this.SetFrameArray(FrameID.COMPOSER, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Composer/Writer")]
		public string Composer
		{
			get
			{
				return this.RetrieveFrameText(FrameID.COMPOSER);
			}
			set
			{
				this.SetFrameText(FrameID.COMPOSER, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Conductor/Supervisor")]
		public string[] Conductors
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.CONDUCTOR);
			}
			set
			{
				this.SetFrameArray(FrameID.CONDUCTOR, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Conductor/Supervisor")]
		public string Conductor
		{
			get
			{
				return this.RetrieveFrameText(FrameID.CONDUCTOR);
			}
			set
			{
				this.SetFrameText(FrameID.CONDUCTOR, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Interpreted, remixed, or otherwise modified by")]
		public string[] MixArtists
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.MIXARTIST);
			}
			set
			{
				this.SetFrameArray(FrameID.MIXARTIST, value);
			}
		}

		[Category("Involved Persons")]
		[Description("Interpreted, remixed, or otherwise modified by")]
		public string MixArtist
		{
			get
			{
				return this.RetrieveFrameText(FrameID.MIXARTIST);
			}
			set
			{
				this.SetFrameText(FrameID.MIXARTIST, value);
			}
		}

		[Category("Track Identification")]
		[Description("International Standard Recording Code")]
		public string ISRC
		{
			get
			{
				return this.RetrieveFrameText(FrameID.ISRC);
			}
			set
			{
				this.SetFrameText(FrameID.ISRC, value);
			}
		}

		/// <summary>
		/// This reads the first COMMENT frame of any description. Setting it removes every COMMENT
		/// frame, including those written through the Comments indexer.
		/// </summary>
		[Category("Supplementary Information")]
		[Description("Song comment")]
		public string Comment
		{
			get
			{
				return this.RetrieveFrameText(FrameID.COMMENT);
			}
			set
			{
				this.SetFrameText(FrameID.COMMENT, value);
			}
		}

		public string Released
		{
			get
			{
				return this.RetrieveFrameText(FrameID.RELEASETIME);
			}
			set
			{
				this.SetFrameText(FrameID.RELEASETIME, value);
			}
		}

		/// <summary>
		/// Released, ReleasedUTC and ReleasedLocal all share the RELEASETIME frame, so setting any
		/// one of them replaces the others. The Tagged trio shares TAGGINGTIME in the same way.
		/// </summary>
		public DateTime ReleasedUTC
		{
			get
			{
				return this.RetrieveFrameUTC(FrameID.RELEASETIME);
			}
			set
			{
				this.SetFrameUTC(FrameID.RELEASETIME, value);
			}
		}

		public DateTime ReleasedLocal
		{
			get
			{
				return this.RetrieveFrameLocal(FrameID.RELEASETIME);
			}
			set
			{
				this.SetFrameLocal(FrameID.RELEASETIME, value);
			}
		}

		public string Tagged
		{
			get
			{
				return this.RetrieveFrameText(FrameID.TAGGINGTIME);
			}
			set
			{
				this.SetFrameText(FrameID.TAGGINGTIME, value);
			}
		}

		public DateTime TaggedUTC
		{
			get
			{
				return this.RetrieveFrameUTC(FrameID.TAGGINGTIME);
			}
			set
			{
				this.SetFrameUTC(FrameID.TAGGINGTIME, value);
			}
		}

		public DateTime TaggedLocal
		{
			get
			{
				return this.RetrieveFrameLocal(FrameID.TAGGINGTIME);
			}
			set
			{
				this.SetFrameLocal(FrameID.TAGGINGTIME, value);
			}
		}

		public int BPM
		{
			get
			{
				return this.RetrieveFrameInt(FrameID.BPM);
			}
			set
			{
				this.SetFrameInt(FrameID.BPM, value);
			}
		}

		public int Length
		{
			get
			{
				return this.RetrieveFrameInt(FrameID.SONGLEN);
			}
			set
			{
				this.SetFrameInt(FrameID.SONGLEN, value);
			}
		}

		public int Delay
		{
			get
			{
				return this.RetrieveFrameInt(FrameID.PLAYLISTDELAY);
			}
			set
			{
				this.SetFrameInt(FrameID.PLAYLISTDELAY, value);
			}
		}

		[Category("Content Description")]
		[Description("Language(s)")]
		public string Language
		{
			get
			{
				return this.RetrieveFrameText(FrameID.LANGUAGE);
			}
			set
			{
				this.SetFrameText(FrameID.LANGUAGE, value);
			}
		}

		[Category("Content Description")]
		[Description("Language(s)")]
		public string[] Languages
		{
			get
			{
				return this.RetrieveFrameArray(FrameID.LANGUAGE);
			}
			set
			{
				this.SetFrameArray(FrameID.LANGUAGE, value);
			}
		}

		[Category("Popularimeters")]
		[Description("Number of times the track was played")]
		public int PlayCount
		{
			get
			{
				this.CheckDisposed();
				// The play counter frame holds its count in an integer COUNTER field, not in text.
				Frame frm = this.FindFrame(FrameID.PLAYCOUNTER);
				if (frm != null && frm.Counter != null)
				{
					return (int) frm.Counter.IntValue;
				}
				return -1;
			}
			set
			{
				// -1 removes the frame, as it does for the numbers stored as text.
				this.RemoveFrames(FrameID.PLAYCOUNTER);
				if (value != -1)
				{
					Frame frm = new Frame(FrameID.PLAYCOUNTER);
					frm.Counter.IntValue = (uint) value;
					this.AttachFrame(frm);
				}
			}
		}

		public Bitmap Picture
		{
			get
			{
				this.CheckDisposed();
				Frame frm = this.FindFrame(FrameID.PICTURE);
				if (frm != null && frm.Data != null)
				{
					// The stream is read-only and is not closed here, because a Bitmap built from
					// a stream needs that stream for the Bitmap's whole lifetime. The caller owns
					// the returned Bitmap and should dispose it.
					MemoryStream ms = new MemoryStream(frm.Data.BinaryValue, false);
					// The Bitmap constructor throws ArgumentException when the bytes are not an
					// image format it can read.
					return new Bitmap(ms);
				}
				return null;
			}
		}

		public byte[] PictureData
		{
			get
			{
				this.CheckDisposed();
				// Only the first PICTURE frame is considered, here as well as in Picture and
				// PictureMimeType.
				Frame frm = this.FindFrame(FrameID.PICTURE);
				if (frm != null && frm.Data != null)
				{
					return frm.Data.BinaryValue;
				}
				return null;
			}
		}

		public string PictureMimeType
		{
			get
			{
				this.CheckDisposed();
				Frame frm = this.FindFrame(FrameID.PICTURE);
				if (frm != null && frm.MimeType != null)
				{
					return frm.MimeType.TextValue;
				}
				return null;
			}
		}

		public void SetPicture(byte[] Data, string MimeType)
		{
			this.CheckDisposed();
			// All existing pictures are removed, so afterwards the tag holds exactly one picture.
			// The frame is attached even when Data is null.
			this.RemoveFrames(FrameID.PICTURE);
			Frame frm = new Frame(FrameID.PICTURE);
			frm.MimeType.TextValue = MimeType;
			frm.Data.BinaryValue = Data;
			this.AttachFrame(frm);
		}

		public void SetPopularimeter(string Email, byte Rating, uint PlayCount)
		{
			this.CheckDisposed();
			// The email is lower-cased both for the lookup and when it is stored, so emails that
			// differ only in case address the same frame. A null email throws
			// NullReferenceException here.
			Frame frm = this.FindFrame(FrameID.POPULARIMETER, FieldID.EMAIL, Email.ToLower());
			if (frm == null)
			{
				frm = new Frame(FrameID.POPULARIMETER);
				frm.Email.TextValue = Email.ToLower();
				this.AttachFrame(frm);
			}
			// An existing frame is updated in place. Both fields are overwritten with the given
			// values, never added to.
			frm.Rating.IntValue = Rating;
			frm.Counter.IntValue = PlayCount;
		}

		public bool GetPopularimeter(string Email, out byte Rating, out uint PlayCount)
		{
			this.CheckDisposed();
			Frame frm = this.FindFrame(FrameID.POPULARIMETER, FieldID.EMAIL, Email.ToLower());
			if (frm != null)
			{
				// Ratings written through SetPopularimeter fit in a byte. The cast keeps only the
				// low 8 bits of a larger stored value, e.g. 300 reads back as 44.
				Rating = (byte)frm.Rating.IntValue;
				PlayCount = frm.Counter.IntValue;
				return true;
			}
			// Out parameters must be assigned, so a missing frame reports rating 0 and count 0
			// alongside false.
			Rating = 0;
			PlayCount = 0;
			return false;
		}

		public void RemovePopularimeter(string Email)
		{
			this.CheckDisposed();
			// A null email removes every popularimeter rather than none.
			if (Email == null)
			{
				this.RemoveFrames(FrameID.POPULARIMETER);
				return;
			}
			Frame frm = this.FindFrame(FrameID.POPULARIMETER, FieldID.EMAIL, Email.ToLower());
			if (frm != null)
			{
				this.RemoveFrame(frm).Dispose();
			}
		}

		[Category("Supplementary Information")]
		[Description("Song comment(s)")]
		public CommentsIndexer Comments
		{
			get
			{
				this.CheckDisposed();
				// The indexer is created once and reused. It holds only a reference to this tag
				// and reads the frames on every access.
				if (this.commentsIndexer == null)
				{
					this.commentsIndexer = new CommentsIndexer(this);
				}
				return this.commentsIndexer;
			}
		}

		public IdentifiersIndexer Identifiers
		{
			get
			{
				this.CheckDisposed();
				// The indexer is created lazily in the same way as Comments.
				if (this.identifiersIndexer == null)
				{
					this.identifiersIndexer = new IdentifiersIndexer(this);
				}
				return this.identifiersIndexer;
			}
		}

		// IEnumerable
		public IEnumerator GetEnumerator()
		{
			// Each call returns a fresh iterator over this tag's frames, which yields Frame
			// wrappers.
			return new TagIterator(this);
		}

		/// <summary>
		/// Enumerates the type of the ID3 tag data.
		/// </summary>
		[Flags]
		public enum Type: uint
		{
			/// <summary>
			/// Signifies no tag type.
			/// </summary>
			None = 0x00,
			/// <summary>
			/// Indicates that an ID3v1 tag exists or should exist.
			/// </summary>
			ID3V1 = 0x01,
			/// <summary>
			/// Indicates that an ID3v2 tag exists or should exist.
			/// </summary>
			ID3V2 = 0x02,
			/// <summary>
			/// Indicates that an Lyrics3 tag exists or should exist.
			/// </summary>
			Lyrics3 = 0x04,
			/// <summary>
			/// Indicates that an Lyrics3v2 tag exists or should exist.
			/// </summary>
			Lyrics3V2 = 0x08,
			/// <summary>
			/// Indicates that a MusicMatch tag exists or should exist.
			/// </summary>
			MusicMatch = 0x10,
			/// <summary>
			/// Mask representing Lyrics3 tag types.
			/// </summary>
			Lyrics = Tag.Type.Lyrics3,
			/// <summary>
			/// Mask representing all full tag types.
			/// </summary>
			ID3 = Tag.Type.ID3V1 | Tag.Type.ID3V2,
			/// <summary>
			/// Mask representing all tag types.
			/// </summary>
			All = 0xFFFFFFFF,
			/// <summary>
			/// Used to specify ID3v2 tags for writing that go at the beginning of a file.
			/// </summary>
			Prepended = Tag.Type.ID3V2,
			/// <summary>
			/// Used to specify ID3v2 tags for writing that go at the end of a file.
			/// </summary>
			Appended = 0xFFFFFFFD,
		}

		/// <summary>
		/// This indexes COMMENT frames by description. Each set replaces the first frame with that
		/// description.
		/// </summary>
		public class CommentsIndexer
		{
			private Tag tag;

			public CommentsIndexer(Tag tag)
			{
				this.tag = tag;
			}

			public string this[string Description]
			{
				get
				{
					// The getter ignores language and returns the first comment with this
					// description.
					Frame frm = this.tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, Description, false);
					if (frm != null && frm.Text != null)
					{
						return frm.Text.TextValue;
					}
					return null;
				}
				set
				{
					// A comment set without a language is stored with the language code "XXX".
					this[Description, "XXX"] = value;
				}
			}

			public string this[string Description, string Language]
			{
				set
				{
					// The lookup matches on description alone, so a comment with the same
					// description but another language is replaced too. Only the first match is
					// removed.
					Frame frm = this.tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, Description, false);
					if (frm != null)
					{
						this.tag.RemoveFrame(frm).Dispose();
					}
					// A null or empty value only deletes the existing comment and attaches
					// nothing.
					if (value != null && value.Length > 0)
					{
						frm = new Frame(FrameID.COMMENT);
						frm.Description.TextValue = Description;
						// Language is passed through unchanged, with no check of its length or
						// content.
						frm.Language.TextValue = Language;
						frm.Text.TextValue = value;
						this.tag.AttachFrame(frm);
					}
				}
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				ArrayList comments = new ArrayList();
				foreach (Frame frm in this.tag)
				{
					if (frm.FrameID == FrameID.COMMENT)
					{
						comments.Add(frm);
					}
				}
				sb.AppendFormat("{0}: {1} comment(s)", this.GetType(), comments.Count);
				foreach (Frame frm in comments)
				{
					// Each comment is printed as "description/language: [text]" using the fields'
					// Value.
					sb.AppendFormat("\n                    {0}/{1}: [{2}]", frm.Description.Value, frm.Language.Value, frm.Text.Value);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// This indexes UNIQUEFILEID frames by owner. Values are raw bytes, and a null or empty
		/// value removes the identifier.
		/// </summary>
		public class IdentifiersIndexer
		{
			private Tag tag;

			public IdentifiersIndexer(Tag tag)
			{
				this.tag = tag;
			}

			public byte[] this[string Owner]
			{
				get
				{
					Frame frm = this.tag.FindFrame(FrameID.UNIQUEFILEID, FieldID.OWNER, Owner, false);
					if (frm != null && frm.Data != null)
					{
						return frm.Data.BinaryValue;
					}
					return null;
				}
				set
				{
					// The lookup matches the owner as an ASCII string, and only the first matching
					// frame is replaced.
					Frame frm = this.tag.FindFrame(FrameID.UNIQUEFILEID, FieldID.OWNER, Owner, false);
					if (frm != null)
					{
						this.tag.RemoveFrame(frm).Dispose();
					}
					if (value != null && value.Length > 0)
					{
						frm = new Frame(FrameID.UNIQUEFILEID);
						// The owner string is stored as given, so later lookups must use the same
						// spelling.
						frm.Owner.TextValue = Owner;
						frm.Data.BinaryValue = value;
						this.tag.AttachFrame(frm);
					}
				}
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				ArrayList identifiers = new ArrayList();
				foreach (Frame frm in this.tag)
				{
					if (frm.FrameID == FrameID.UNIQUEFILEID)
					{
						identifiers.Add(frm);
					}
				}
				sb.AppendFormat("{0}: {1} identifier(s)", this.GetType(), identifiers.Count);
				foreach (Frame frm in identifiers)
				{
					// Binary identifier data is rendered as text through Field.BinaryToString.
					sb.AppendFormat("\n                    {0}: {1}", frm.Owner.Value, Field.BinaryToString(frm.Data.BinaryValue));
				}
				return sb.ToString();
			}
		}
	}
}
