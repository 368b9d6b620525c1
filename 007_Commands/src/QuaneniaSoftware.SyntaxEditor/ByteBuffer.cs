namespace QuaneniaSoftware.SyntaxEditor
{
    using System;
    using System.Reflection;

    /// <summary>Represents a growable buffer of bytes.</summary>
    internal class ByteBuffer
    {
        private byte[] buffer;
        private int count;

        /// <summary>Initializes a new instance of the ByteBuffer class.</summary>
        /// <param name="capacity">The initial capacity.</param>
        internal ByteBuffer(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException("capacity");
            this.buffer = new byte[capacity];
        }

        /// <summary>Appends bytes to the end of the buffer.</summary>
        internal void AppendBytes(byte[] bytes) => this.InsertBytes(this.count, bytes);

        /// <summary>Gets the number of bytes in the buffer.</summary>
        internal int Count
        {
            get { return this.count; }
        }

        /// <summary>Ensures the buffer can hold at least the specified number of bytes.</summary>
        private void EnsureCapacity(int minimum)
        {
            if (this.buffer.Length < minimum)
            {
                byte[] oldBuffer = this.buffer;
                // Growth doubles the capacity, or starts at 4 when the array is empty, but never
                // below the requested minimum. For example, a length of 4 needing 5 grows to 8,
                // and a length of 4 needing 20 grows to 20.
                int newSize = Math.Max(minimum, this.buffer.Length > 0 ? this.buffer.Length * 2 : 4);
                this.buffer = new byte[newSize];
                // Only the used bytes are copied; the rest of the new array stays zero.
                Array.Copy(oldBuffer, this.buffer, this.count);
            }
        }

        /// <summary>Inserts a byte at the specified index.</summary>
        internal void InsertByte(int index, byte value)
        {
            if (this.count == this.buffer.Length)
                this.EnsureCapacity(this.count + 1);
            // When index equals Count nothing is shifted and the byte is appended.
            if (index < this.count)
                Array.Copy(this.buffer, index, this.buffer, index + 1, this.count - index);
            this.buffer[index] = value;
            this.count++;
        }

        /// <summary>Inserts bytes at the specified index.</summary>
        internal void InsertBytes(int index, byte[] bytes)
        {
            if (bytes.Length == 0)
                return;
            this.EnsureCapacity(this.count + bytes.Length);
            if (index < this.count)
                Array.Copy(this.buffer, index, this.buffer, index + bytes.Length, this.count - index);
            bytes.CopyTo(this.buffer, index);
            this.count += bytes.Length;
        }

        /// <summary>Removes a range of bytes.</summary>
        internal void RemoveRange(int index, int length)
        {
            if (length == 0)
                return;
            int oldCount = this.count;
            // Count drops first so the shift below moves only the bytes after the removed range;
            // the freed tail is then zeroed.
            this.count -= length;
            if (index < this.count)
                Array.Copy(this.buffer, index + length, this.buffer, index, this.count - index);
            while (oldCount > this.count)
                this.buffer[--oldCount] = 0;
        }

        /// <summary>Gets or sets the byte at the specified index.</summary>
        internal byte this[int index]
        {
            get { return this.buffer[index]; }
            set { this.buffer[index] = value; }
        }
    }
}
