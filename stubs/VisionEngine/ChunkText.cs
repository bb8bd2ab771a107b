// Stand-in for the Vision Engine render server: this project's own plain replacement, not a
// rebuild of it. This file reads the chunk file text form that the program writes
// (Module1.crChunkFileToText / ChunkFile.readText): a header line "[type id]" per block, then one
// line "name value" or "name:tag value" per option. Lines before the first header are ignored, as
// the program's reader ignores them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VisionEngine
{
    /// <summary>One block of a chunk file: its type, id and options in file order (tags dropped).</summary>
    public class ChunkBlock
    {
        public string Type;
        public uint Id;
        public List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();

        /// <summary>The value of the first option of that name; null when there is none.</summary>
        public string Get(string name)
        {
            foreach (var o in Options)
            {
                if (o.Key == name)
                    return o.Value;
            }
            return null;
        }
    }

    public static class ChunkText
    {
        public static List<ChunkBlock> Parse(string text)
        {
            var blocks = new List<ChunkBlock>();
            ChunkBlock block = null;
            foreach (string line in (text ?? "").Split('\n'))
            {
                string l = line.TrimEnd('\r');
                if (l.StartsWith("[") && l.EndsWith("]"))
                {
                    string[] header = l.Substring(1, l.Length - 2).Split(' ');
                    uint id;
                    block = new ChunkBlock { Type = header[0], Id = header.Length > 1 && UInt32.TryParse(header[1], out id) ? id : 0 };
                    blocks.Add(block);
                }
                else if (l.Length > 0 && block != null)
                {
                    int space = l.IndexOf(' ');
                    string name = space < 0 ? l : l.Substring(0, space);
                    int colon = name.IndexOf(':');
                    block.Options.Add(new KeyValuePair<string, string>(
                        colon < 0 ? name : name.Substring(0, colon), space < 0 ? "" : l.Substring(space + 1)));
                }
            }
            return blocks;
        }

        /// <summary>The first block of that type (any id when id is null); null when there is none.</summary>
        public static ChunkBlock Find(List<ChunkBlock> blocks, string type, uint? id = null)
        {
            return blocks.FirstOrDefault(b => b.Type == type && (id == null || b.Id == id.Value));
        }
    }
}
