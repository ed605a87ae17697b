// Replacement for the QuickLZ C# port that Org.ValvoLix.Roc.MessagePackage calls (compress/decompress).
// It is a small LZ77 coder of its own, not QuickLZ's wire format: both ends of a connection run this
// client's code or the stand-in server, so only the round trip matters.
// Format: [4 bytes original length, little-endian], then groups of one control byte and up to eight
// items; bit i set = a match (2 bytes: 12-bit distance - 1, 4-bit length - 3), clear = one literal byte.
using System;
using System.Collections.Generic;

public static class QuickLZ
{
    private const int WINDOW = 4096;
    private const int MIN_MATCH = 3;
    private const int MAX_MATCH = 18;

    public static byte[] compress(byte[] source, int level)
    {
        List<byte> output = new List<byte>(source.Length / 2 + 16);
        output.AddRange(BitConverter.GetBytes(source.Length));
        Dictionary<int, int> lastPos = new Dictionary<int, int>();
        int pos = 0;
        while (pos < source.Length) {
            int controlIndex = output.Count;
            output.Add(0);
            for (int bit = 0; bit < 8 && pos < source.Length; bit++) {
                int bestLen = 0, bestDist = 0;
                if (pos + MIN_MATCH <= source.Length) {
                    int key = source[pos] | (source[pos + 1] << 8) | (source[pos + 2] << 16);
                    int cand;
                    if (lastPos.TryGetValue(key, out cand) && pos - cand <= WINDOW) {
                        int len = 0;
                        while (len < MAX_MATCH && pos + len < source.Length && source[cand + len] == source[pos + len]) len++;
                        if (len >= MIN_MATCH) { bestLen = len; bestDist = pos - cand; }
                    }
                    lastPos[key] = pos;
                }
                if (bestLen > 0) {
                    output[controlIndex] |= (byte)(1 << bit);
                    int word = ((bestDist - 1) << 4) | (bestLen - MIN_MATCH);
                    output.Add((byte)(word >> 8));
                    output.Add((byte)word);
                    for (int i = 1; i < bestLen; i++) {
                        int p = pos + i;
                        if (p + MIN_MATCH <= source.Length)
                            lastPos[source[p] | (source[p + 1] << 8) | (source[p + 2] << 16)] = p;
                    }
                    pos += bestLen;
                } else {
                    output.Add(source[pos++]);
                }
            }
        }
        return output.ToArray();
    }

    public static byte[] decompress(byte[] source)
    {
        int size = BitConverter.ToInt32(source, 0);
        byte[] output = new byte[size];
        int src = 4, dst = 0;
        while (dst < size) {
            byte control = source[src++];
            for (int bit = 0; bit < 8 && dst < size; bit++) {
                if ((control & (1 << bit)) != 0) {
                    int word = (source[src] << 8) | source[src + 1];
                    src += 2;
                    int dist = (word >> 4) + 1, len = (word & 0xF) + MIN_MATCH;
                    for (int i = 0; i < len; i++, dst++) output[dst] = output[dst - dist];
                } else {
                    output[dst++] = source[src++];
                }
            }
        }
        return output;
    }
}
