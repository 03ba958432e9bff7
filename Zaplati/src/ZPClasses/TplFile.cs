/*
 * Loads a template text file as code page 1251 into memory as numbered lines and hands it out
 * piece by piece. It applies #ifdef, #ifndef, #else and #endif blocks against the names registered
 * through Define and Undefine. A shared cursor iRedIndex and a stack of open output branches carry
 * state between calls to the SledvastFormat overloads and PosledniRedove, so each call resumes
 * after the line where the previous one stopped. A piece ends at a line holding a "{" not directly
 * followed by another "{". OtNachalo rewinds the cursor and the stack but keeps the definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;       // zaradi vhod i izhod

namespace Zaplati.ZPClasses
{
    public class TplFile : IDisposable
    {
        private string sImeFile = null;
        private StreamReader srFile = null;
        /// <summary>
        /// All file lines; index 0 is an empty placeholder, so file line n sits at index n.
        /// </summary>
        private List<string> lstRedove;
        private int iRedIndex;
        private List<string> definirani = null;
        /// <summary>
        /// Directive lines of the branches currently being output, each popped at its matching
        /// #else or #endif.
        /// </summary>
        private Stack<string> obraboteni = null;

        public TplFile(string fn)
        {
            sImeFile = fn;

            lstRedove = new List<string>();
            try
            {
                // Passing false turns off byte order mark detection, so the whole file is decoded
                // as code page 1251.
                srFile = new StreamReader(fn, Encoding.GetEncoding(1251), false);

                lstRedove.Add(""); // da se nachne broenjeto s red 1

                string rcd;
                while ((rcd = srFile.ReadLine()) != null)
                {
                    lstRedove.Add(rcd);
                }

                // Lines are served from lstRedove afterwards, not from the reader.
                srFile.BaseStream.Seek(0, SeekOrigin.Begin);
                iRedIndex = 0;
            }
            catch (FileNotFoundException)
            {
                srFile = null;
                // The list stays empty here, so the first read moves the cursor to 0, finds no
                // lines and returns "".
                iRedIndex = -1;
            }


            definirani = new List<string>();
            obraboteni = new Stack<string>();

        }

        public Boolean KraiNaFile
        {
            get
            {
                // When a file is open, the answer comes from the reader, not from iRedIndex, so it
                // does not follow the progress of the reading methods.
                if (srFile == null)
                {
                    return true;
                }
                return srFile.EndOfStream;
            }
        }
        public StreamReader file
        {
            get
            {
                return srFile;
            }
        }

        public void Define(string def) // zapiskata ne e vnena v lista, dodadi ja
        {
            if (!definirani.Contains(def)) definirani.Add(def);
        }
        public void Undefine(string def) // ako zapiskata e vnena v lista, iztrii ja
        {
            definirani.Remove(def);
        }

        public Boolean IsDefined(String def) // zapiskata e vnena v lista
        {
            return definirani.Contains(def);
        }

        /// <summary>
        /// Collects the output lines after the cursor, joined by CRLF, up to and including the
        /// first line that ends a piece, and leaves the cursor on that line; with no such line it
        /// returns the rest.
        /// </summary>
        public string SledvastFormat()
        {
            string sRetVal = "";

            iRedIndex++;
            while (iRedIndex < lstRedove.Count)
            {
                string red = lstRedove[iRedIndex];

                // The name is the text after the first space: "#ifdef DEBUG" gives "DEBUG"; with
                // no space IndexOf gives -1 and the whole line is compared.
                if (red.Contains("#ifdef") && !definirani.Contains(red.Substring(red.IndexOf(' ') + 1)) ||
                    red.Contains("#ifndef") && definirani.Contains(red.Substring(red.IndexOf(' ') + 1)))
                {
                    // Skips a false branch up to the first #else or #endif line, or the last line;
                    // directives in between are not tracked.
                    do
                    {
                        red = lstRedove[++iRedIndex];
                        if (red.Contains("#endif") || red.Contains("#else")) break;
                    }
                    while (iRedIndex < lstRedove.Count - 1);
                    // Reaching #else means the else part is output, so it is opened like a taken
                    // branch and closed at its #endif.
                    if (red.Contains("#else")) obraboteni.Push(red);
                }
                else if (red.Contains("#ifdef") && definirani.Contains(red.Substring(red.IndexOf(' ') + 1)) ||
                        red.Contains("#ifndef") && !definirani.Contains(red.Substring(red.IndexOf(' ') + 1)))
                {
                    // Only taken branches are pushed; the #else/#endif handling below pops them,
                    // and a skipped branch reaching #else pushes that line for its else part.
                    obraboteni.Push(red);
                }
                else if (red.Contains("#else") && obraboteni.Count > 0)
                {
                    // In a taken branch, #else starts the part to drop: skip to #endif and close
                    // the branch.
                    do
                    {
                        red = lstRedove[++iRedIndex]; // nagore odime i ne snimame nishto
                    }
                    while (!red.Contains("#endif") && iRedIndex < lstRedove.Count - 1);
                    obraboteni.Pop();
                }
                else if (red.Contains("#endif") && obraboteni.Count > 0)
                {
                    obraboteni.Pop();
                }

                // Directive lines, including the #else or #endif where a skip stopped, are never
                // output.
                if (!red.Contains("#endif") && !red.Contains("#else") && !red.Contains("#ifdef") && !red.Contains("#ifndef"))
                {
                    sRetVal += red;
                    int indexPoChekList = -1;
                    // For "a {{b}} {c}": the "{" at 2 is followed by "{", so the index moves to 3;
                    // the search from 4 finds "{" at 8, followed by 'c', and the text is returned
                    // without a trailing CRLF.
                    while ((indexPoChekList = sRetVal.IndexOf("{", indexPoChekList + 1)) >= 0)
                    {
                        if (indexPoChekList + 1 >= sRetVal.Length || sRetVal[indexPoChekList + 1] != '{')
                        {
                            return sRetVal;
                        }
                        indexPoChekList++;
                    }
                    sRetVal += "\r\n";
                }

                iRedIndex++;
            }

            return sRetVal;
        }

        /// <summary>
        /// Writes each output line that ends no piece straight to write and returns only the line
        /// that ends a piece, unwritten; at the end of the lines it returns the last output line,
        /// already written, or "".
        /// </summary>
        public string SledvastFormat(StreamWriter write)
        {
            string sRetVal = "";

            iRedIndex++;
            while (iRedIndex < lstRedove.Count)
            {
                string red = lstRedove[iRedIndex];

                if (red.Contains("#ifdef") && !definirani.Contains(red.Substring(red.IndexOf(' ') + 1)) ||
                    red.Contains("#ifndef") && definirani.Contains(red.Substring(red.IndexOf(' ') + 1)))
                {
                    do
                    {
                        red = lstRedove[++iRedIndex];
                        if (red.Contains("#endif") || red.Contains("#else")) break;
                    }
                    while (iRedIndex < lstRedove.Count - 1);
                    if (red.Contains("#else")) obraboteni.Push(red);
                }
                else if (red.Contains("#ifdef") && definirani.Contains(red.Substring(red.IndexOf(' ') + 1)) || 
                        red.Contains("#ifndef") && !definirani.Contains(red.Substring(red.IndexOf(' ') + 1)))
                {
                    obraboteni.Push(red);
                }
                else if (red.Contains("#else") && obraboteni.Count > 0)
                {
                    do {
                        red = lstRedove[++iRedIndex]; // nagore odime i ne snimame nishto
                    } 
                    while (!red.Contains("#endif") && iRedIndex < lstRedove.Count - 1);
                    obraboteni.Pop();
                }
                else if (red.Contains("#endif") && obraboteni.Count > 0)
                {
                    obraboteni.Pop();
                }

                if (!red.Contains("#endif") && !red.Contains("#else") && !red.Contains("#ifdef") && !red.Contains("#ifndef"))
                {
                    sRetVal = red;
                    if (!sRetVal.Contains("{")) // nova linija, zapishi redot v flat fajla
                    { write.WriteLine(sRetVal); }
                    else
                    {
                        int indexPoChekList = -1;
                        while ((indexPoChekList = sRetVal.IndexOf("{", indexPoChekList + 1)) >= 0)
                        {
                            if (indexPoChekList + 1 >= sRetVal.Length || sRetVal[indexPoChekList + 1] != '{')
                            {
                                return sRetVal;
                            }
                            indexPoChekList++;
                        }
                        // Lines whose braces are all "{{" pairs are written like plain lines.
                        write.WriteLine(sRetVal);
                    }
                }

                iRedIndex++;
            }

            return sRetVal;
        }

        /// <summary>
        /// Returns every remaining line unprocessed, directives included, joined by CRLF with none
        /// after the last; the cursor ends past the last line, so later reads return "".
        /// </summary>
        public string PosledniRedove()
        {
            string sRetVal = "";

            iRedIndex++;
            while (iRedIndex < lstRedove.Count)
            {
                if (iRedIndex < lstRedove.Count - 1)
                {
                    sRetVal += lstRedove[iRedIndex] + "\r\n";
                }
                else
                {
                    sRetVal += lstRedove[iRedIndex];
                }                
                iRedIndex++;
            }

            return sRetVal;
        }

        public void OtNachalo()
        {
            // Drops branch state left by an unfinished pass; definitions are kept.
            obraboteni.Clear();
            iRedIndex = 0;
        }

        public void Close()
        {
            // Only the reader is released; the lines stay in memory, so the reading methods still
            // work afterwards.
            if (srFile != null)
            {
                srFile.Close();
            }
        }
        public void Dispose()
        {
            if (srFile != null)
            {
                srFile.Dispose(); // trgni streamot
            }
        }
    }
}
