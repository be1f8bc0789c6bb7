using System;
using Cyvofen.Core.Errorhandling;
using System.IO;
using System.Reflection;

using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    /// <summary>
    /// Klasse für ein DataItem
    /// </summary>
    /// <remarks>
    /// Diese Klasse ist abstrakt und fasst DataItems der gleichen Datenbankstruktur zusammen <br />
    /// Diese haben alle in Gemeinsam das die Datenbankstrucktur immer wieder aus einem gleichen <br />
    /// DataSchemeItem besteht
    /// </remarks>
    public abstract class Id_Item : StatusItem, iId_Item
    {
        protected IDataItemElement _ItemId;
        Core.Errorhandling.ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 0);
        /// <summary>
        /// A static field is filled before any instance field initializer, so _EC above already
        /// receives the stream.
        /// </summary>
        static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Konstruktor - Id_Item
        /// Dieser konstruktor erwartet ein BaseIdObject und eine Type. <br />
        /// Aus dem BaseIdObject wird die ID entnommen und mit der Type an den Datensatz vergeben. <br />
        /// Diese Id kann auch nachträglich über das Setzen eines anderen BaseIdObject geändert werden. <br />
        /// Die Type ist der Typ des DataItemElement welches das Id_Item 
        /// erwartet.
        /// </summary>
        /// <param name="baseObject">
        /// BaseIdObject
        /// </param>
        /// <param name="dataItemElementType">
        /// Type
        /// </param>
        public Id_Item(IBaseIdObject baseObject, Type dataItemElementType)
        {
            // This check runs before the ID element is created, so no list entry is added for a
            // rejected call.
            if (baseObject == null)
                throw new FE_ErrorException(new Error(_EC, 1, 1));

            // The given type needs a public constructor taking (name, id). The "as" cast gives
            // null when the created object is not an IDataItemElement, which the next check
            // rejects.
            _ItemId = Activator.CreateInstance(dataItemElementType, new object[] { ColumnName_Id, baseObject.Id }) as IDataItemElement;

            if (_ItemId == null)
            {
                throw new InvalidOperationException("Das ID-Element konnte nicht erzeugt werden.");
            }

            _pItemsList.Add(_ItemId);
        }

        /// <summary>
        /// Konstruktor - Id_Item
        /// Dieser Konstruktor erwartet ein Array von DataItemElement, ein iProject und <br />
        /// eine Type welchen Typ die ID haben soll. <br />
        /// Das Array von DataItemElement wird vom basis Konstruktor weiter verarbeitet. <br />
        /// Dieser Konstruktor sucht ein Element in diesem Array mit der Bezeichung "ID" <br />
        /// und entfernt dieses aus der Liste der Items. Anschließend wird das Element mit <br />
        /// dem Namen ID als Typ (Type) instanziert und der Enumeration der Items hinzugefügt.
        /// </summary>
        /// <param name="initElements">
        /// DataItemErlement[]
        /// </param>
        /// <param name="correspondingProject">
        /// iProject
        /// </param>
        /// <param name="dataItemElementType">
        /// Type
        /// </param>
        public Id_Item(IDataItemElement[] initElements, iProject correspondingProject, Type dataItemElementType)
            : base(initElements, correspondingProject)
        {
            IDataItemElement IDItem = null;

            // Only the first element named "ID" is taken. Any later duplicates stay in the list
            // unchanged.
            foreach (var item in _pItemsList)
            {
                if (item.Name == ColumnName_Id)
                    IDItem = item;

                if (IDItem != null) break;
            }

            if (IDItem != null)
            {
                // The found element is replaced by one of the requested type with the same name
                // and value. The new element goes to the end of the list, not to the old position.
                _pItemsList.Remove(IDItem);
                _ItemId = Activator.CreateInstance(dataItemElementType, new object[] { ColumnName_Id, IDItem.Value }) as IDataItemElement;
                _pItemsList.Add(_ItemId);
            }

            // When no "ID" element came with initElements, _ItemId stays null, so this constructor
            // only accepts data that contain an ID.
            if (_ItemId == null)
            {
                throw new InvalidOperationException("Das ID-Element konnte nicht erzeugt werden.");
            }
        }


        /// <summary>
        /// Public const des Wertes für den Spaltennamen der ID im DataItem.
        /// </summary>
        public static readonly string ColumnName_Id = "ID";

        /// <summary>
        /// Eigenschaft - Id
        /// Gibt die Id zurück oder Setzt diese neu.
        /// </summary>
        /// <value type="string">
        /// Id
        /// </value>
        public virtual string Id
        {
            get
            {
                // A cast, not a conversion, so an ID element holding a non-string value throws
                // InvalidCastException here.
                return (string)_ItemId.Value;
            }
            set
            {
                _ItemId.Value = value;
            }
        }

        public IBaseIdObject GetBase()
        {
            // The lookup uses the current ID value, so a changed Id finds a different base object.
            return Project.BaseObjectProvider.Find((string)_ItemId.Value);
        }
    }
}
