/*
 * Declares the keyboard callback delegates, the key enums and a list-backed collection of TKey
 * objects that persists itself through the VCL filer mechanism. DefineProperties registers
 * LoadKeys and WriteKeys under "Items", so streaming writes the keys in a fixed field order and
 * reads them back in that same order. SaveToFile and LoadFromFile reuse the same pair over file
 * streams. DeleteAndFreeKey, DeleteAllKeys, LoadFromFile and Dispose free the keys they remove,
 * while DeleteKey only unlinks them. Assign, GetNamePath and the other persistent operations are
 * forwarded to TPersistentHelper.
 */
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.SysUtils;
using System;
using Borland.Vcl.Graphics;
using System.ComponentModel;

namespace Keyboard
{
    public delegate void TKeyEvent(System.Object Sender, TKey Key, TKeyLevel KeyLevel,
        string KeyValue);

    /// <summary>
    /// These state callbacks pass only the new on or off state, not the key that caused the change.
    /// </summary>
    public delegate void TShiftStateChange(System.Object Sender, bool ShiftOn);

    public delegate void TCapsStateChange(System.Object Sender, bool CapsOn);

    public delegate void TAltGrStateChange(System.Object Sender, bool AltGrOn);

    /// <summary>
    /// WriteKeys stores the key type as its integer ordinal, so reordering or inserting members
    /// changes how saved layouts read back.
    /// </summary>
    public enum TKeyType : byte
    {
        ktNormal,
        ktShift,
        ktCapsLock,
        ktEscape,
        ktAltGr,
        ktEnter,
        KtTab,
        ktBackspace,
        ktInsert,
        ktDelete,
        ktHome,
        ktEnd,
        ktPageUp,
        ktPageDown,
        ktLeft,
        ktRight,
        ktUp,
        ktDown,
        ktFunction
    }

    /// <summary>
    /// Both size enums are byte subranges from 1 to 80, and their named members are only points
    /// inside that range; LoadKeys casts any stored integer back, so a key's size need not be one
    /// of the named members.
    /// </summary>
    [TUnsignedSubrange(1u, 80u, typeof(byte))]
    [TSubrange]
    public enum TKeyHeight : byte
    {
        MinValue = 1,
        kw2 = 2,
        khH4 = 4,
        MaxValue = 80
    }

    [TUnsignedSubrange(1u, 80u, typeof(byte))]
    [TSubrange]
    public enum TKeyWidth : byte
    {
        MinValue = 1,
        kwOne = 1,
        kwW4 = 4,
        MaxValue = 80
    }
    /// <summary>
    /// LoadKeys and WriteKeys loop over ordinals 0 to 2, so these three levels are exactly what
    /// gets streamed, and a fourth level would be skipped by those loops.
    /// </summary>
    public enum TKeyLevel : byte
    {
        klNormal,
        klShift,
        klAltGr
    }

    public partial class TKeyCollection : System.MarshalByRefObject, System.IDisposable
    {
        /// <summary>
        /// An untyped list of key references; GetItem reads entries back with "as", so a non-TKey
        /// entry would come back as null.
        /// </summary>
        internal TList FItems;
        /// <summary>
        /// Set by Dispose so that a second call neither deletes nor frees anything again.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Reads the keys that WriteKeys wrote. The type goes to the constructor, since setting it
        /// after the values would erase them.
        /// </summary>
        internal void LoadKeys(TReader Reader)
        {
            Reader.ReadListBegin();
            while (!Reader.EndOfList())
            {
                TKey Key = new TKey((TKeyType) Reader.ReadInteger());
                // The stream carries no field names, so the captions and then the values must be
                // read level by level in the same order that WriteKeys wrote them.
                for (int Level = 0; Level <= 2; Level++)
                    Key[(TKeyLevel) Level] = Reader.ReadString();
                for (int Level = 0; Level <= 2; Level++)
                    Key.set_KeyValue((TKeyLevel) Level, Reader.ReadString());
                Key.Left = Reader.ReadInteger();
                Key.Top = Reader.ReadInteger();
                Key.Width = (TKeyWidth) Reader.ReadInteger();
                Key.Height = (TKeyHeight) Reader.ReadInteger();
                Key.Visible = Reader.ReadBoolean();
                Key.Enabled = Reader.ReadBoolean();
                Key.Font.Name = Reader.ReadString();
                Key.Font.Size = Reader.ReadInteger();
                Key.Font.Color = (TColor) Reader.ReadInteger();
                // Keys are appended and LoadKeys itself never clears the list; LoadFromFile
                // empties the collection before calling it.
                AddKey(Key);
            }
            Reader.ReadListEnd();
        }

        /// <summary>
        /// Writes each key as: type, the three captions, the three values, Left, Top, Width,
        /// Height, Visible, Enabled and its font.
        /// </summary>
        internal void WriteKeys(TWriter Writer)
        {
            Writer.WriteListBegin();
            // For an empty collection the loop doesn't run, and only the list begin and end
            // markers are written.
            for (int I = 0; I <= Count - 1; I++)
            {
                TKey Key = this[I];
                Writer.WriteInteger((int) Key.KeyType);
                for (int Level = 0; Level <= 2; Level++)
                    Writer.WriteString(Key[(TKeyLevel) Level]);
                for (int Level = 0; Level <= 2; Level++)
                    Writer.WriteString(Key.get_KeyValue((TKeyLevel) Level));
                Writer.WriteInteger(Key.Left);
                Writer.WriteInteger(Key.Top);
                Writer.WriteInteger((int) Key.Width);
                Writer.WriteInteger((int) Key.Height);
                Writer.WriteBoolean(Key.Visible);
                Writer.WriteBoolean(Key.Enabled);
                Writer.WriteString(Key.Font.Name);
                Writer.WriteInteger(Key.Font.Size);
                Writer.WriteInteger((int) Key.Font.Color);
            }
            Writer.WriteListEnd();
        }

        internal TKey GetItem(int n)
        {
            return FItems[n] as TKey;
        }

        internal int GetCount()
        {
            return FItems.Count;
        }

        /// <summary>
        /// The base filer properties are defined first, then "Items"; the final true tells the
        /// filer there is data to write, so the keys are always stored.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
            Filer.DefineProperty(@"Items", new TReaderProc(this.LoadKeys), new TWriterProc(
               this.WriteKeys), true);
        }

        [System.Runtime.CompilerServices.IndexerName("Items")]
        [System.ComponentModel.Browsable(false)]
        public TKey this[int n]
        {
            get
            {
                return GetItem(n);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Count
        {
            get
            {
                return GetCount();
            }
        }

        public TKeyCollection() :
       base()
        {
            TPersistentHelper.Create(this);
            FItems = new TList();
        }

        public virtual void Dispose()
        {
            // The keys are freed before the list that holds them, and the guard makes repeated
            // calls harmless.
            if (!Disposed_)
            {
                DeleteAllKeys();
                FItems.Free();
                Disposed_ = true;
            }
        }

        public void SaveToFile(string FileName)
        {
            TFileStream AStream = new TFileStream(FileName, Borland.Vcl.Classes.Unit.fmCreate);
            TWriter W = new TWriter(AStream, 1024);
            try
            {
                WriteKeys(W);
            }
            finally
            {
                // The writer is freed before its stream because freeing a TWriter flushes its
                // buffer into that stream.
                W.Free();
                AStream.Free();
            }
        }

        public void LoadFromFile(string FileName)
        {
            // Existing keys are freed before reading, so a load that fails partway leaves only the
            // keys read so far.
            DeleteAllKeys();
            TFileStream AStream = new TFileStream(FileName, Borland.Vcl.SysUtils.Unit.fmOpenRead);
            TReader R = new TReader(AStream, 1024);
            try
            {
                LoadKeys(R);
            }
            finally
            {
                R.Free();
                AStream.Free();
            }
        }

        public void AddKey(TKey Key)
        {
            FItems.Add(Key);
        }

        public void DeleteKey(TKey Key)
        {
            // A linear search with Object.Equals; only the first match is removed, and nothing
            // happens if the key isn't found.
            int i = 0;
            int stop = FItems.Count - 1;
            if (i <= stop)
            {
                do
                {
                    if (Object.Equals(FItems[i], Key))
                    {
                        DeleteKey(i);
                        break;
                    }
                    i++;
                }
                while (i != stop + 1);
            }
        }

        /// <summary>
        /// Only removes the entry; the key isn't freed and stays the caller's to release.
        /// </summary>
        public void DeleteKey(int i)
        {
            FItems.Delete(i);
        }

        public void DeleteAndFreeKey(TKey Key)
        {
            DeleteKey(Key);
            // Key is freed even when it wasn't found in the list.
            Key.Free();
        }

        /// <summary>
        /// The key at index i is freed first and then its now-dangling entry is removed.
        /// </summary>
        public void DeleteAndFreeKey(int i)
        {
            (FItems[i] as TKey).Free();
            DeleteKey(i);
        }

        public void DeleteAllKeys()
        {
            // stop is taken once and each pass removes index 0, so the loop runs exactly the
            // original count; with 3 keys the list shrinks 3, 2, 1, 0.
            int i = 0;
            int stop = FItems.Count - 1;
            if (i <= stop)
            {
                do
                {
                    DeleteAndFreeKey(0);
                    i++;
                }
                while (i != stop + 1);
            }
        }

        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return TPersistentHelper.GetOwner(this);
        }

        public virtual void Assign(System.MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual string GetNamePath()
        {
            return TPersistentHelper.GetNamePath(this);
        }

        public virtual Borland.Vcl.Classes.IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }
    }
}
