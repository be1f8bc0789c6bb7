/*
 * Records the arguments of Exists and Open calls in public fields and returns preset results, so
 * code that uses IFileStreamWrap can run without touching the disk.
 */
using System;
using System.IO;

namespace Cyvofen.Core.Wrappers
{
    public class FileStreamWrapStub : IFileStreamWrap
    {
        public bool Test_ExistsCalled;
        public string Test_ExistsPath;
        public bool Test_ExistsReturn;

        public bool Exists(String path)
        {
            // The preset answer is used up: it resets to false, so a second call returns false
            // unless the field is set again.
            bool temp = this.Test_ExistsReturn;
            this.Test_ExistsReturn = false;

            this.Test_ExistsCalled = true;
            this.Test_ExistsPath = path;

            return temp;
        }

        public bool Test_FileOpenCalled;
        public bool Test_FileOpenSuccess;

        public string Test_FileOpenFilePath;
        public FileMode Test_FileOpenMode;
        public FileAccess Test_FileOpenAccess;
        public Stream Test_FileOpenReturns;

        public Stream Open(string path, FileMode mode, FileAccess access)
        {
            Test_FileOpenCalled = true;
            Test_FileOpenFilePath = path;
            Test_FileOpenMode = mode;
            Test_FileOpenAccess = access;

            // With Test_FileOpenSuccess false, Open throws ArgumentException, but only after it
            // has recorded the path, mode and access.
            if (Test_FileOpenSuccess)
                return Test_FileOpenReturns;
            else
                throw new ArgumentException();
        }
    }
}
