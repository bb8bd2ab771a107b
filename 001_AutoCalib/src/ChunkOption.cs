using System;
using System.Windows;
using System.Runtime.InteropServices;

/// <summary>
/// A small object that stores chunk options as string.
/// Various overloaded constructors are provided to enable easy access
/// This is used as a wrapper for the functions in ChunkFile.cs
/// </summary>

public class ChunkOption : IDisposable
{
    /// <summary>
    /// value always holds text: arrays are joined with single spaces, and numbers are formatted
    /// with the en-US culture so '.' is the decimal separator whatever the machine locale is.
    /// </summary>
    public string option;
    public string value;

    /// <summary>
    /// Passed through unchanged to crChunkOptionCreate when the block is converted.
    /// </summary>
    public int userdefined;

    //Constructors for handling arrays
    public ChunkOption(string option, Double[] values, int userdefined)
    {
        String valueString = null;
        this.option = option;
        valueString = String.Empty;

        for(int i  = 0; i < values.Length; i++)
        {
            // For example { 1.5, 2 } becomes "1.5 2". An empty array gives an empty string.
            valueString += String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", values[i]);
            if (i < (values.Length - 1))
                valueString += " ";
        }
        this.value = valueString;
        this.userdefined = userdefined;
    }

    //For single value
    public ChunkOption(string option, Double value, int userdefined)
    {
        this.option = option;
        this.value = String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", value);
        this.userdefined = userdefined;
    }

    public ChunkOption(string option, UInt32[] values, int userdefined)
    {
        String valueString = null;
        this.option = option;
        valueString = String.Empty;

        for (int i = 0; i < values.Length; i++)
        {
            // "D" gives plain digits with no group separators, for example 1920 stays "1920".
            valueString += String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0:D}", values[i]);
            if (i < (values.Length - 1))
                valueString += " ";
        }
        this.value = valueString;
        this.userdefined = userdefined;
    }

    public ChunkOption(string option, int[] values, int userdefined)
    {
        String valueString = null;
        this.option = option;
        valueString = String.Empty;

        for (int i = 0; i < values.Length; i++)
        {
            valueString += String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0:D}", values[i]);
            if (i < (values.Length - 1))
                valueString += " ";
        }
        this.value = valueString;
        this.userdefined = userdefined;
    }

    public ChunkOption(string option, UInt32 value, int userdefined)
    {
        this.option = option;
        this.value = String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0:D}", value);
        this.userdefined = userdefined;
    }

    public ChunkOption(string option, int value, int userdefined)
    {
        this.option = option;
        this.value = String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0:D}", value);
        this.userdefined = userdefined;
    }

    public ChunkOption(string option, string value, int userdefined)
    {
        this.option = option;
        this.value = value;
        this.userdefined = userdefined;
    }

    /// <summary>
    /// Default Constructor
    /// </summary>
    public ChunkOption()
    {
        option = String.Empty;
        value = String.Empty;
        userdefined = 0;
    }

    private void CleanUpManaged()
    {
        option = String.Empty;
        value = String.Empty;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            CleanUpManaged();
        }
    }

    /// <summary>
    /// Only resets strings, because this class owns no native resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
    }
}

/// <summary>
/// A class that stores ChunkOption objects in an array. This mimics the CRChunkBlock struct.
/// This is used as a wrapper for the functions in ChunkFile.cs
/// </summary>
public class ChunkBlock : IDisposable
{
    /// <summary>
    /// type and id identify the block in getBlock, updateBlock and chunkBlockMatches. They are also
    /// stored as the first two options by the (type, id) constructor.
    /// </summary>
    public string type;
    public UInt32 id;
    
    public int userdefined;
    
    //An array os ChunkOption objects
    public ChunkOption[] options;
    
    //Constructors
    public ChunkBlock(string type, UInt32 id)
    {
        this.type = type;
        this.id = id;
        userdefined = 0;
        // The "type" and "id" options are created once here. Changing the type or id fields
        // afterwards does not update them.
        options = new ChunkOption[2];
        options[0] = new ChunkOption();
        options[0].option = "type";
        options[0].value = type;
        options[1] = new ChunkOption();
        options[1].option = "id";
        options[1].value = String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", id);
        System.GC.KeepAlive(this);
    }

    public ChunkBlock(UInt32 numOptions)
    {
        type = String.Empty;
        id = 0;
        userdefined = 0;
        options = new ChunkOption[numOptions];
    }

    /// <summary>
    /// options stays null here. addOption still works because expandOptionsArray handles null, but
    /// the getter and setter loops would throw before any option is added.
    /// </summary>
    public ChunkBlock()
    {
        type = String.Empty;
        id = 0;
        userdefined = 0;
    }

    private void CleanUpManaged()
    {
        options = new ChunkOption[0];
    }

    public UInt32 getOptionsCount()
    {
        return (UInt32)options.Length;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool chunkBlockMatches(ChunkBlock block)
    {
        if (this.type == block.type && this.id == block.id)
            return true;
        return false;
    }

    //Set options of different datatypes

    //For a double value
    public void addOption(string option, double[] values, int userdefined)
    {
        // Each add grows the array by one. Duplicate option names are allowed, and the getters and
        // setters only ever use the first match.
        this.expandOptionsArray(1);
        options[options.Length-1] = new ChunkOption(option, values, userdefined); //Retaining other values in array
    }

    public void addOption(string option, double value, int userdefined)
    {
        expandOptionsArray(1);
        options[options.Length - 1] = new ChunkOption(option, value, userdefined); //Retaining other values in array
    }

    //For a unsigned int value
    public void addOption(string option, UInt32[] values, int userdefined)
    {
        this.expandOptionsArray(1);
        options[options.Length-1] = new ChunkOption(option, values, userdefined); //Retaining other values in array
    }

    //For a integer
    public void addOption(string option, int[] values, int userdefined)
    {
        this.expandOptionsArray(1);
        options[options.Length - 1] = new ChunkOption(option, values, userdefined); //Retaining other values in array
    }

    public void addOption(string option, UInt32 value, int userdefined)
    {
        this.expandOptionsArray(1);
        options[options.Length-1] = new ChunkOption(option, value, userdefined); //Retaining other values in array
    }

    public void addOption(string option, int value, int userdefined)
    {
        this.expandOptionsArray(1);
        options[options.Length - 1] = new ChunkOption(option, value, userdefined); //Retaining other values in array
    }

    //For a string
    public void addOption(string option, string value, int userdefined)
    {
        this.expandOptionsArray(1);
        options[options.Length-1] = new ChunkOption(option, value, userdefined); //Retaining other values in array
    }

    /// <summary>
    /// Converts the current ChunkBlock object into a CRChunkBlock_s structure to be 
    /// used by the DLL.
    /// </summary>
    /// <returns>CRChunkBlock_s object</returns>
    public unsafe CRChunkBlock_s* toCRBlock()
    {
        UInt32 count;
        ChunkOption opt = null;
        // Each option is passed to the native block through crChunkBlockAddorOverwriteOption, so a
        // name that appears twice ends up as a single native option.
        CRChunkBlock_s* chunk = Module1.crChunkBlockCreate();
        
        //Add the options to the options array
        for(count = 0; count < this.getOptionsCount(); count++)
        {
            opt = this.getOption(count);
            CRChunkOption_s* cOpt = Module1.crChunkOptionCreate(Module1.SystemStringToCharString(opt.option), Module1.SystemStringToCharString(opt.value), opt.userdefined);
            Module1.crChunkBlockAddorOverwriteOption(chunk, cOpt);
        }
        
        System.GC.KeepAlive(this);
        return chunk; //return CRChunkBlock_s
    }

    //Get options of various value types
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref Double[] values)
    {
        int i;
        string[] valuesStr = null;
        try
        {
            for (i = 0; i < options.Length; i++)
            {
                if (options[i].option == option)
                {
                    // The split on a single space assumes the joined form written by ChunkOption.
                    // A parse failure is caught, and the method then returns false with values set
                    // to null.
                    valuesStr = options[i].value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    values = new double[valuesStr.Length];
                    for (int j = 0; j < valuesStr.Length; j++)
                        values[j] = Double.Parse(valuesStr[j], System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
        }
        values = null;
        System.GC.KeepAlive(this);
        return false;
    }

    //For a single double value
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref Double value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                // There is no try block here, so text that fails to parse throws to the caller
                // instead of returning false.
                value = Double.Parse(options[i].value, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
        }
        value = 0;
        System.GC.KeepAlive(this);
        return false;
    }
    //For an array of unsigned ints
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref UInt32[] values)
    {
        int i;
        string[] valuesStr = null;
        try
        {
            for (i = 0; i < options.Length; i++)
            {
                if (options[i].option == option)
                {
                    valuesStr = options[i].value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    values = new UInt32[valuesStr.Length];
                    for (int j = 0; j < valuesStr.Length; j++)
                        values[j] = UInt32.Parse(valuesStr[j]);
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
        }
        values = null;
        System.GC.KeepAlive(this);
        return false;
    }

    //For an array of integers
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref int[] values)
    {
        int i;
        string[] valuesStr = null;
        try
        {
            for (i = 0; i < options.Length; i++)
            {
                if (options[i].option == option)
                {
                    valuesStr = options[i].value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    values = new int[valuesStr.Length];
                    for (int j = 0; j < valuesStr.Length; j++)
                        values[j] = int.Parse(valuesStr[j]);
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
        }
        values = null;
        System.GC.KeepAlive(this);
        return false;
    }

    //For a single uint
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref UInt32 value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                value = UInt32.Parse(options[i].value);
                return true;
            }
        }
        value = 0;
        System.GC.KeepAlive(this);
        return false;
    }

    //For a single integer
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref int value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                value = int.Parse(options[i].value);
                return true;
            }
        }
        value = 0;
        System.GC.KeepAlive(this);
        return false;
    }

    //For a set of strings
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref string[] values)
    {
        int i;
        try
        {
            for (i = 0; i < options.Length; i++)
            {
                if (options[i].option == option)
                {
                    // An empty value gives a one-element array holding an empty string, not an
                    // empty array.
                    values = options[i].value.Split(' ');
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
        }
        values = null;
        System.GC.KeepAlive(this);
        return false;
    }

    //For a single string
    [return: MarshalAs(UnmanagedType.U1)]
    public bool getOption(string option, ref string value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                value = options[i].value;
                return true;
            }
        }
        value = String.Empty;
        return false;
    }

    /// <summary>
    /// Throws if index is not below getOptionsCount().
    /// </summary>
    public ChunkOption getOption(UInt32 index)
    {
        ChunkOption opt = options[index];
        return opt;
    }

    //Set option methods
    //For an array of doubles
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setOption(string option, Double[] values)
    {
        String valueString = null;
        int i;
        for(i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                valueString = String.Empty;
                for(int j = 0; j < values.Length; j++)
                {
                    valueString += String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", values[j]);
                    if(j < (values.Length -1))
                        valueString += " ";
                }
                options[i].value = valueString;
                return true;
            }
        }
        return false;
    }

    //For a single double value
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setOption(string option, Double value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                options[i].value = String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", value);
                return true;
            }
        }
        System.GC.KeepAlive(this);
        return false;
    }

    //For an array of unsigned ints
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setOption(string option, UInt32[] values)
    {
        String valueString = null;
        int i;
        for(i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                valueString = String.Empty;
                for(int j = 0; j < values.Length; j++)
                {
                    valueString += String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", values[j]);
                    if(j < (values.Length -1))
                        valueString += " ";
                }
                options[i].value = valueString;
                return true;
            }
        }
        return false;
    }

    //For an array of integers
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setOption(string option, int[] values)
    {
        String valueString = null;
        int i;
        for (i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                valueString = String.Empty;
                for (int j = 0; j < values.Length; j++)
                {
                    valueString += String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", values[j]);
                    if (j < (values.Length - 1))
                        valueString += " ";
                }
                options[i].value = valueString;
                return true;
            }
        }
        return false;
    }

    //For a single unsigned int value
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setOption(string option, UInt32 value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                options[i].value = String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", value);
                return true;
            }
        }
        System.GC.KeepAlive(this);
        return false;
    }

    //For a single integer 
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setOption(string option, int value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                options[i].value = String.Format(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), "{0}", value);
                return true;
            }
        }
        System.GC.KeepAlive(this);
        return false;
    }


    //For a single string
    [return: MarshalAs(UnmanagedType.U1)]
    public bool setOption(string option, string value)
    {
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i].option == option)
            {
                options[i].value = value;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Increases the size of the ChunkOption object array so that 
    /// count number of new options can be added.
    /// </summary>
    /// <param name="count">Number of objects to increase the array size by</param>
    private void expandOptionsArray(UInt32 count)
    {
        if (this.options == null)
        {
            this.options = new ChunkOption[count];
        }
        else
        {
            //Retain the original values
            Array.Resize(ref options, options.Length + (int)count);
        }
        System.GC.KeepAlive(this);
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            CleanUpManaged();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
    }
}

/// <summary>
/// A wrapper class that implements useful functionality for handling chunk files.
/// This class interfaces with the .cpp code via CLI wrapper.
/// </summary>
public class ChunkFile : IDisposable
{
    private string filename;

    private ChunkBlock[] chunkBlocks = new ChunkBlock[0];

    //Constructors
    //Default constructor
    public ChunkFile()
    {
        filename = String.Empty;
    }

    /// <summary>
    /// Loads a chunk file from disk; saveToCRChunkFile writes it back to the same file.
    /// </summary>
    public ChunkFile(string filename)
    {
        this.filename = filename;
        readText(System.IO.File.ReadAllText(filename));
    }

    /// <summary>
    /// Adds the blocks of the text form that Module1.crChunkFileToText writes: a header line
    /// "[type id]" per block, then "name value" or "name:tag value" per option.
    /// </summary>
    public void readText(string text)
    {
        ChunkBlock block = null;
        foreach (string line in text.Split('\n'))
        {
            string l = line.TrimEnd('\r');
            if (l.StartsWith("[") && l.EndsWith("]"))
            {
                string[] header = l.Substring(1, l.Length - 2).Split(' ');
                block = new ChunkBlock(header[0], UInt32.Parse(header[1]));
                addBlock(block);
            }
            else if (l.Length > 0 && block != null)
            {
                int space = l.IndexOf(' ');
                string name = space < 0 ? l : l.Substring(0, space);
                int colon = name.IndexOf(':');
                int tag = colon < 0 ? 0 : Int32.Parse(name.Substring(colon + 1));
                block.addOption(colon < 0 ? name : name.Substring(0, colon), space < 0 ? "" : l.Substring(space + 1), tag);
            }
        }
    }

    private void CleanUpManaged()
    {
        filename = String.Empty;
        chunkBlocks = new ChunkBlock[0];
    }

    /// <summary>
    /// Returns the filename
    /// </summary>
    /// <returns>string  filename</returns>
    public string getFilename()
    {
        return filename;
    }
    
    /// <summary>
    /// Returns the number of chunks in the ChunkFile object
    /// </summary>
    /// <returns>UInt32 count</returns>
    public UInt32 getChunksCount()
    {
        if (chunkBlocks != null)
            return (UInt32)chunkBlocks.Length;
        else
            return 0;
    }

    /// <summary>
    /// Add a chunk block to the ChunkFile object
    /// </summary>
    /// <param name="block">A ChunkBlock object to be added to ChunkFile object</param>
    [return: MarshalAs(UnmanagedType.U1)] 
    public bool addBlock(ChunkBlock block)
    {
        // A block whose type and id are already present is still appended. The lookups below
        // return only the first one found.
        if (this == null || block == null)
            return false;

        expandBlocksArray(1);
        chunkBlocks[chunkBlocks.Length - 1] = block;

        return true;
    }

    /// <summary>
    /// Gets the chunk block identified using type AND id
    /// </summary>
    /// <param name="type">string type</param>
    /// <param name="id">UInt32 id</param>
    /// <returns>The ChunkBlock object if found, else null</returns>
    public ChunkBlock getBlock(string type, UInt32 id)
    {
        int count;
        for (count = 0; count < chunkBlocks.Length; count++)
        {
            if (chunkBlocks[count].type == type && chunkBlocks[count].id == id)
                return chunkBlocks[count];
        }
        return null;
    }

    /// <summary>
    /// Gets the chunk block identified using only type
    /// </summary>
    /// <param name="type">string type</param>
    /// <returns>The ChunkBlock object if found, else null</returns>
    public ChunkBlock getBlock(string type)
    {
        int count;
        for(count = 0; count < chunkBlocks.Length; count++)
        {
            if (chunkBlocks[count].type == type)
                return chunkBlocks[count];
        }
        return null;
    }

    [return: MarshalAs(UnmanagedType.U1)] 
    public bool updateBlock(ChunkBlock block)
    {
        for(int i = 0; i < this.chunkBlocks.Length; i++)
        {
            if (this.chunkBlocks[i].type == block.type && this.chunkBlocks[i].id == block.id)
            {
                // Replaces the stored reference with the caller's object rather than merging
                // options into it.
                chunkBlocks[i] = block;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Converts the current ChunkFile object into a CRChunkFile_s structure to be 
    /// returned to the caller.
    /// </summary>
    /// <returns>CRChunkFile_s object</returns>
    public unsafe CRChunkFile_s* toCRChunkFile()
    {
        int count;
        CRChunkFile_s* chunkFile = Module1.crChunkFileCreate();

        // Each native block is handed to crChunkFileAddBlock. Only the file itself is destroyed by
        // saveToCRChunkFile.
        for (count = 0; count < chunkBlocks.Length; count++)
        {
            ChunkBlock block = chunkBlocks[count];
            CRChunkBlock_s* cBlock = block.toCRBlock();
            Module1.crChunkFileAddBlock(chunkFile, cBlock);
        }
        System.GC.KeepAlive(this);
        return chunkFile;
    }
    
    /// <summary>
    /// Writes the ChunkFile object to a file on disk.
    /// </summary>
    /// <returns>true if the file was written, else false</returns>
    [return: MarshalAs(UnmanagedType.U1)] 
    public unsafe bool saveToCRChunkFile()
    {
        CRChunkFile_s* chunkFile = this.toCRChunkFile();
        // filename is only ever set to an empty string in the code shown, so this writes to
        // whatever path that empty string resolves to.
        sbyte* filename = Module1.SystemStringToCharString(this.filename);

        // The native write signals success with 0.
        bool returnVal = Module1.crChunkFileWrite(chunkFile, filename) == 0 ? true : false;
        // Both native allocations are released whatever the write result was, after the result is
        // captured.
        Module1.free(filename);
        Module1.crChunkFileDestroy(chunkFile);
        
        System.GC.KeepAlive(this);
        return returnVal;
    }

    /// <summary>
    /// Increases the size of the ChunkBlock object array so that 
    /// count number of new blocks can be added.
    /// </summary>
    /// <param name="count">Number of objects to increase the array size by</param>
    private void expandBlocksArray(UInt32 count)
    {
        if (this.chunkBlocks == null)
        {
            this.chunkBlocks = new ChunkBlock[count];
        }
        else
        {
            Array.Resize(ref chunkBlocks, chunkBlocks.Length + (int)count);
        }
        System.GC.KeepAlive(this);
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            CleanUpManaged();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
    }
}
