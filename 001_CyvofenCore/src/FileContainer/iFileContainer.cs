/*
 * Declares a serializable collection of container items. Items can be added, removed, looked up by
 * file name, read back as streams or extracted to a folder, and the container has a hash and a
 * HashChanged event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Runtime.Serialization;


namespace Cyvofen.Core.FileContainer
{
    public interface iFileContainer : ISerializable
    {
        event Cyvofen.Core.FileContainer.FileContainer.HashChangedDelegate HashChanged;

        void Add(IFileContainerItem newFile);

        void Remove(IFileContainerItem item);

        void ExtractFiles(List<string> fileNames, string destinationPath);

        List<IFileContainerItem> Items { get; }

        IFileContainerItem GetContainerItem(String FileName);

        Stream GetItemData(String fileName);

        byte[] Hash { get; set; } 
       
    }

}
