using System;

internal class CompactIntList
{
    private int[] intItems;

    private short[] shortItems;

    private int count;

    internal CompactIntList(int initialCapacity)
    {
        if (initialCapacity < 0)
        {
            throw new ArgumentOutOfRangeException("initialCapacity");
        }
        initialCapacity = Math.Max(50, initialCapacity);
        if (initialCapacity <= 32767)
        {
            this.shortItems = new short[initialCapacity];
            return;
        }
        this.intItems = new int[initialCapacity];
    }

    internal int Add(int value)
    {
        if (this.shortItems != null)
        {
            if (value <= 32767)
            {
                if (value < -32768)
                {
                    this.ConvertToIntItems();
                }
                else
                {
                    if (this.count == this.shortItems.Length)
                    {
                        this.EnsureShortCapacity(this.count + 1);
                    }
                    short[] numArray = this.shortItems;
                    int num = this.count;
                    this.count = num + 1;
                    numArray[num] = (short)value;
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
        int[] numArray1 = this.intItems;
        int num1 = this.count;
        this.count = num1 + 1;
        numArray1[num1] = value;
        return this.count;
    }

    internal int BinarySearch(int value)
    {
        if (this.shortItems == null)
        {
            return Array.BinarySearch(this.intItems, 0, this.count, value);
        }
        if (value <= 32767)
        {
            if (value >= -32768)
            {
                return Array.BinarySearch(this.shortItems, 0, this.count, (short)value);
            }
            return -1;
        }
        return ~this.count;
    }

    private void ConvertToIntItems()
    {
        this.intItems = new int[this.shortItems.Length];
        Array.Copy(this.shortItems, this.intItems, (int)this.shortItems.Length);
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
        if ((int)this.intItems.Length < capacity)
        {
            int[] numArray = this.intItems;
            int num = Math.Max(capacity, ((int)this.intItems.Length <= 0 ? 4 : (int)this.intItems.Length * 2));
            this.intItems = new int[num];
            Array.Copy(numArray, this.intItems, this.count);
        }
    }

    private void EnsureShortCapacity(int capacity)
    {
        if (this.shortItems != null && (int)this.shortItems.Length < capacity)
        {
            short[] numArray1 = this.shortItems;
            int num = Math.Max(capacity, ((int)this.shortItems.Length <= 0 ? 4 : (int)this.shortItems.Length * 2));
            this.shortItems = new short[num];
            Array.Copy(numArray1, this.shortItems, this.count);
        }
    }

    internal void IncrementFrom(int index, int amount)
    {
        if (this.count != 0 && amount != 0)
        {
            if (this.shortItems != null)
            {
                if ((int)this.shortItems[this.count - 1] + amount > 32767 || (index < this.count && (int)this.shortItems[index] + amount < -32768))
                {
                    this.ConvertToIntItems();
                }
                else
                {
                    while (index < this.count)
                    {
                        this.shortItems[index] = (short)((int)this.shortItems[index] + amount);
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

    internal void Insert(int index, int value)
    {
        if (this.shortItems != null)
        {
            if (value <= 32767)
            {
                if (value >= -32768)
                {
                    if (this.count == this.shortItems.Length)
                    {
                        this.EnsureShortCapacity(this.count + 1);
                    }
                    if (index < this.count)
                    {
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

    internal void RemoveRange(int index, int length)
    {
        if (length != 0)
        {
            int num = this.count;
            this.count = this.count - length;
            if (this.shortItems == null)
            {
                if (index < this.count)
                {
                    Array.Copy(this.intItems, index + length, this.intItems, index, this.count - index);
                }
                for (; num > this.count; num--)
                {
                    this.intItems[num - 1] = 0;
                }
                return;
            }
            else
            {
                if (index < this.count)
                {
                    Array.Copy(this.shortItems, index + length, this.shortItems, index, this.count - index);
                }
                for (; num > this.count; num--)
                {
                    this.shortItems[num - 1] = 0;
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
                return (int)this.shortItems[index];
            }
            return this.intItems[index];
        }
        set
        {
            if (this.shortItems != null)
            {
                if (value <= 32767)
                {
                    if (value >= -32768)
                    {
                        this.shortItems[index] = (short)value;
                    }
                    else
                    {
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

    internal int[] ToArray()
    {
        int[] numArray = new int[this.count];
        if (this.shortItems != null)
        {
            Array.Copy(this.shortItems, numArray, this.count);
        }
        else
        {
            Array.Copy(this.intItems, numArray, this.count);
        }
        return numArray;
    }
}
