// Stand-in for LibModExec, the host that loads an app module's simulation binary and runs it for the
// simulator; no package registry serves it. It holds only the members the project calls. The
// binary is native module code that this stand-in cannot execute: it keeps the bytes, and Execute
// reports that the module cannot run here, which the simulator turns into its own error.
using System;
using System.Collections.Generic;
using System.IO;

namespace LibModExec
{
    public class AppModExec
    {
        private readonly byte[] _Binary;

        /// <summary>Takes the simulation binary of one app module, as the file container hands it out.</summary>
        public AppModExec(Stream binary)
        {
            if (binary == null)
                throw new ArgumentNullException("binary");
            using (MemoryStream ms = new MemoryStream())
            {
                binary.CopyTo(ms);
                _Binary = ms.ToArray();
            }
        }

        /// <summary>
        /// Runs the module once: the input values go in, the output list (count first, then the
        /// values) comes back. This stand-in has no host for the native code and always throws.
        /// </summary>
        public List<uint> Execute(List<uint> inputParams)
        {
            if (inputParams == null)
                throw new ArgumentNullException("inputParams");
            throw new NotSupportedException("The simulation binary of this app module (" + _Binary.Length + " bytes) cannot be run: no module host is available.");
        }
    }
}
