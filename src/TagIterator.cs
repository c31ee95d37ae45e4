/*
 * Walks the frames of a Tag through a native id3lib iterator. The constructor calls Reset, which
 * creates the iterator, so MoveNext can be called at once. Each successful MoveNext wraps the next
 * native frame in a new Frame marked as owned by the tag. Current throws until MoveNext succeeds,
 * and it throws again after the iterator runs past the end. Dispose deletes the native iterator.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ZalreDor.ID3
{
	// ID3v2 tag iteration wrapper class
	public class TagIterator: IDisposable, System.Collections.IEnumerator
	{
		// P/Invoke
		[DllImport("id3lib")] private static extern IntPtr ID3Tag_CreateIterator(IntPtr tag);
		[DllImport("id3lib")] private static extern void   ID3TagIterator_Delete(IntPtr tagIterator);
		[DllImport("id3lib")] private static extern IntPtr ID3TagIterator_GetNext(IntPtr tagIterator);

		// Instance state
		private bool		disposed = false;
		private Tag			tag;
		private IntPtr		tagIterator;
		private Frame		current;

		// Private construction
		internal TagIterator(Tag tag)
		{
			this.tag = tag;
			// Reset creates the native iterator, so a new iterator is positioned before the first
			// frame.
			Reset();
		}

		// Destructor
        ~TagIterator()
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
                    tag = null;
                }

				// Frames handed out through current belong to the tag, so dropping the reference
				// frees nothing native.
				current = null;

				// The handle is zero only if the iterator was never created, and then there is
				// nothing to delete.
				if (tagIterator != IntPtr.Zero)
				{
					ID3TagIterator_Delete(tagIterator);
				}

				tagIterator = IntPtr.Zero;
				disposed = true;
			}
		}

		// Checks whether instance has been disposed and throws an exception if it has
		private void CheckDisposed()
		{
			if (disposed)
			{
				throw new ObjectDisposedException("ZalreDor.ID3.TagIterator");
			}
		}

		// IDispose implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		// IEnumerator implementation
        public void Reset()
        {
            CheckDisposed();

            if (tagIterator != IntPtr.Zero)
            {
                // Deleting the old iterator before creating a new one keeps repeated Reset calls
                // from leaking native iterators.
                ID3TagIterator_Delete(tagIterator);
            }

            current = null;
            // The tag must not be disposed, since its Unmanaged getter is called here and again on
            // every Reset.
            tagIterator = ID3Tag_CreateIterator(tag.Unmanaged);
        }

		// IEnumerator implementation
        public object Current 
        {
            get 
            {
                CheckDisposed();

                // Current is null before the first MoveNext, after Reset, and after MoveNext
                // returns false, so all three cases throw.
                if (current == null)
                {
                    throw new InvalidOperationException();
                }
            
                return current;
            }
        }

		// IEnumerator implementation
        public bool MoveNext()
        {
            CheckDisposed();

            IntPtr frame = ID3TagIterator_GetNext(tagIterator);

            if (frame == IntPtr.Zero)
            {
                current = null;
                return false;
            }
            else
            {
                // The Frame constructor used here marks the frame as owned, so disposing the
                // returned Frame does not delete it.
                current = new Frame(frame, tag);
                return true;
            }
        }
	}
}
