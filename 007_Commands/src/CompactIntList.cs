/*
 * Stores a growable list of ints in a short[] while every value fits in a short, and moves to an
 * int[] once one value falls outside that range; the move never goes back. Exactly one of the two
 * arrays is non-null at any time, and count, not the array length, marks where the stored items
 * end. Each writer (Add, Insert, the indexer setter, IncrementFrom) checks the range first and
 * converts before it writes. BinarySearch and IncrementFrom assume the items are kept in ascending
 * order.
 */
using System;

internal class CompactIntList
{
    /// <summary>
    /// Backing store once the list has been converted; null while shortItems is in use.
    /// </summary>
    private int[] intItems;

    /// <summary>
    /// Backing store while all values fit in a short; set to null by ConvertToIntItems.
    /// </summary>
    private short[] shortItems;

    /// <summary>
    /// Number of items in use; slots at or past it are spare capacity.
    /// </summary>
    private int count;

    internal CompactIntList(int initialCapacity)
    {
        if (initialCapacity < 0)
        {
            throw new ArgumentOutOfRangeException("initialCapacity");
        }
        // The capacity is at least 50, so 10 becomes 50, while 40000 exceeds short.MaxValue and
        // starts directly with an int[40000].
        initialCapacity = Math.Max(50, initialCapacity);
        if (initialCapacity <= short.MaxValue)
        {
            this.shortItems = new short[initialCapacity];
            return;
        }
        this.intItems = new int[initialCapacity];
    }

    /// <summary>
    /// Appends value and returns the new count, not the index of the item: adding to an empty list
    /// returns 1.
    /// </summary>
    internal int Add(int value)
    {
        if (this.shortItems != null)
        {
            if (value <= short.MaxValue)
            {
                // A value below short.MinValue cannot be stored as a short, so the list is
                // converted and the append falls through to the int path.
                if (value < short.MinValue)
                {
                    this.ConvertToIntItems();
                }
                else
                {
                    if (this.count == this.shortItems.Length)
                    {
                        this.EnsureShortCapacity(this.count + 1);
                    }
                    this.shortItems[this.count++] = (short)value;
                    return this.count;
                }
            }
            else
            {
                this.ConvertToIntItems();
            }
        }
        if (this.count == this.intItems.Length)
        {
            this.EnsureIntCapacity(this.count + 1);
        }
        this.intItems[this.count++] = value;
        return this.count;
    }

    /// <summary>
    /// Follows Array.BinarySearch: the index if found, otherwise the bitwise complement of the
    /// insertion point.
    /// </summary>
    internal int BinarySearch(int value)
    {
        if (this.shortItems == null)
        {
            return Array.BinarySearch(this.intItems, 0, this.count, value);
        }
        if (value <= short.MaxValue)
        {
            if (value >= short.MinValue)
            {
                return Array.BinarySearch(this.shortItems, 0, this.count, (short)value);
            }
            // A value below short.MinValue is below every stored short, so its insertion point is
            // 0 and ~0 is -1.
            return -1;
        }
        // A value above short.MaxValue is above every stored short, so its insertion point is the
        // end of the list.
        return ~this.count;
    }

    /// <summary>
    /// Copies the whole short array, spare slots included, so the int array has the same capacity
    /// and count stays valid.
    /// </summary>
    private void ConvertToIntItems()
    {
        this.intItems = new int[this.shortItems.Length];
        Array.Copy(this.shortItems, this.intItems, this.shortItems.Length);
        this.shortItems = null;
    }

    internal int Count()
    {
        return this.count;
    }

    internal int GetValue(int index)
    {
        return this[index];
    }

    internal void SetValue(int index, int value)
    {
        this[index] = value;
    }

    private void EnsureIntCapacity(int capacity)
    {
        if (this.intItems.Length < capacity)
        {
            int[] oldItems = this.intItems;
            // Grows to at least double the old length: a full 50-slot array that needs 51 slots
            // becomes max(51, 100) = 100.
            int newCapacity = Math.Max(capacity, (this.intItems.Length <= 0 ? 4 : this.intItems.Length * 2));
            this.intItems = new int[newCapacity];
            Array.Copy(oldItems, this.intItems, this.count);
        }
    }

    private void EnsureShortCapacity(int capacity)
    {
        // The null check lets this return harmlessly after the list has already moved to ints.
        if (this.shortItems != null && this.shortItems.Length < capacity)
        {
            short[] oldItems = this.shortItems;
            int newCapacity = Math.Max(capacity, (this.shortItems.Length <= 0 ? 4 : this.shortItems.Length * 2));
            this.shortItems = new short[newCapacity];
            Array.Copy(oldItems, this.shortItems, this.count);
        }
    }

    /// <summary>
    /// Adds amount to every item from index to the end, a no-op on an empty list or a zero amount.
    /// </summary>
    internal void IncrementFrom(int index, int amount)
    {
        if (this.count != 0 && amount != 0)
        {
            if (this.shortItems != null)
            {
                // Only the last item and the item at index are tested. In an ascending list these
                // are the largest and smallest values that change, so a positive amount can
                // overflow only at the last item and a negative one only at index.
                if (this.shortItems[this.count - 1] + amount > short.MaxValue || (index < this.count && this.shortItems[index] + amount < short.MinValue))
                {
                    // After converting, control falls through to the int loop below, which does
                    // the increment.
                    this.ConvertToIntItems();
                }
                else
                {
                    while (index < this.count)
                    {
                        this.shortItems[index] = (short)(this.shortItems[index] + amount);
                        index = index + 1;
                    }
                    return;
                }
            }
            while (index < this.count)
            {
                this.intItems[index] = this.intItems[index] + amount;
                index = index + 1;
            }
        }
    }

    /// <summary>
    /// Inserts value before the item at index and shifts later items up by one; index equal to
    /// count appends.
    /// </summary>
    internal void Insert(int index, int value)
    {
        if (this.shortItems != null)
        {
            if (value <= short.MaxValue)
            {
                if (value >= short.MinValue)
                {
                    if (this.count == this.shortItems.Length)
                    {
                        this.EnsureShortCapacity(this.count + 1);
                    }
                    if (index < this.count)
                    {
                        // Array.Copy handles the overlapping source and destination, so the tail
                        // moves right without being overwritten.
                        Array.Copy(this.shortItems, index, this.shortItems, index + 1, this.count - index);
                    }
                    this.shortItems[index] = (short)value;
                    this.count++;
                    return;
                }
                else
                {
                    this.ConvertToIntItems();
                }
            }
            else
            {
                this.ConvertToIntItems();
            }
        }
        if (this.count == this.intItems.Length)
        {
            this.EnsureIntCapacity(this.count + 1);
        }
        if (index < this.count)
        {
            Array.Copy(this.intItems, index, this.intItems, index + 1, this.count - index);
        }
        this.intItems[index] = value;
        this.count++;
    }

    internal void RemoveAt(int index)
    {
        // Decrementing first makes count the index of the last slot, which is zeroed after the
        // tail shifts left over the removed item.
        this.count--;
        if (this.shortItems != null)
        {
            if (index < this.count)
            {
                Array.Copy(this.shortItems, index + 1, this.shortItems, index, this.count - index);
            }
            this.shortItems[this.count] = 0;
            return;
        }
        if (index < this.count)
        {
            Array.Copy(this.intItems, index + 1, this.intItems, index, this.count - index);
        }
        this.intItems[this.count] = 0;
    }

    /// <summary>
    /// Removes length items starting at index, shifts the tail down, and zeroes every slot that
    /// falls past the new count.
    /// </summary>
    internal void RemoveRange(int index, int length)
    {
        if (length != 0)
        {
            int oldCount = this.count;
            this.count = this.count - length;
            if (this.shortItems == null)
            {
                if (index < this.count)
                {
                    Array.Copy(this.intItems, index + length, this.intItems, index, this.count - index);
                }
                // Counts oldCount down to the new count: removing 3 of 10 items zeroes slots 9, 8
                // and 7.
                for (; oldCount > this.count; oldCount--)
                {
                    this.intItems[oldCount - 1] = 0;
                }
                return;
            }
            else
            {
                if (index < this.count)
                {
                    Array.Copy(this.shortItems, index + length, this.shortItems, index, this.count - index);
                }
                for (; oldCount > this.count; oldCount--)
                {
                    this.shortItems[oldCount - 1] = 0;
                }
                return;
            }
        }
    }

    internal int this[int index]
    {
        get
        {
            if (this.shortItems != null)
            {
                return this.shortItems[index];
            }
            return this.intItems[index];
        }
        set
        {
            if (this.shortItems != null)
            {
                if (value <= short.MaxValue)
                {
                    if (value >= short.MinValue)
                    {
                        this.shortItems[index] = (short)value;
                    }
                    else
                    {
                        // Converting first widens the existing values, so the out-of-range value
                        // can then be written at the same index.
                        this.ConvertToIntItems();
                        this.intItems[index] = value;
                    }
                }
                else
                {
                    this.ConvertToIntItems();
                    this.intItems[index] = value;
                }
                return;
            }
            else
            {
                this.intItems[index] = value;
                return;
            }
        }
    }

    /// <summary>
    /// Returns a new array of exactly count items, widening shorts to ints when needed.
    /// </summary>
    internal int[] ToArray()
    {
        int[] result = new int[this.count];
        if (this.shortItems != null)
        {
            Array.Copy(this.shortItems, result, this.count);
        }
        else
        {
            Array.Copy(this.intItems, result, this.count);
        }
        return result;
    }
}
