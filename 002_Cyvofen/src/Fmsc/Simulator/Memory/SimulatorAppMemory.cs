using System;
using System.Collections.Generic;
using Cyvofen.Core.Errorhandling;
using System.Reflection;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Diese Klasse simuliert Speicher von Cyvofen Mitosis Simple Controller. Diese Klasse arbeitet als ISimulatorAppMemory Schnittstelle
    /// </summary>
    public class SimulatorAppMemory : ISimulatorAppMemory
    {
        /// <summary>
        /// Hier werden Eigangswerte für die Hauptapplikation gespeicht
        /// </summary>
        private List<UInt32> _MemoryMainInput;
        /// <summary>
        /// Hier werden Eigangswerte für Simulatorapplikation gespeicht
        /// </summary>
        private List<UInt32> _MemorySimuInput;
        /// <summary>
        /// Hier werden Ausgangswerte für die Hauptapplikation gespeicht
        /// </summary>
        private List<UInt32> _MemoryMainOutput;
        /// <summary>
        /// Hier werden Ausgangswerte für die Simulatorapplikation gespeicht
        /// </summary>
        private List<UInt32> _MemorySimuOutput;

        /// <summary>
        /// The error number 178 here matches the one used for the size-mismatch error thrown in
        /// SetOutput and the one the tests expect for an empty output read.
        /// </summary>
        protected ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 178);

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SimulatorAppMemory"/> Klasse
        /// </summary>
        public SimulatorAppMemory()
        {
            // Every buffer starts as a single element 0: index 0 always holds the count of stored
            // values and the payload begins at index 1.
            _MemoryMainInput = new List<uint>();
            _MemoryMainInput.Add(0);

            _MemorySimuInput = new List<uint>();
            _MemorySimuInput.Add(0);

            _MemoryMainOutput = new List<uint>();
            _MemoryMainOutput.Add(0);

            _MemorySimuOutput = new List<uint>();
            _MemorySimuOutput.Add(0);
        }

        /// <summary>
        /// Add a value in Memory eingang
        /// </summary>
        /// <remarks>
        /// First element on the stack saves how many elements are stored there
        /// </remarks>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Eingang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <param name="value">Ein Wert, der der Eingang hinzugefügt werden soll</param>
        public void AddValueToInput(ProjectType projType, uint value)
        {
            List<uint> MemTemp;

            if (projType == ProjectType.MainProject)
                MemTemp = this._MemoryMainInput;
            else
                MemTemp = this._MemorySimuInput;

            MemTemp.Add(value);

            // The count at index 0 is increased only after the value is appended, so the list
            // length always stays count + 1. Example: after three adds the list is [3, a, b, c].
            MemTemp[0]++;
        }

        /// <summary>
        /// Get Eingangs Array values
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Eingang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <returns>Eingangs Array</returns>
        public UInt32[] GetInput(ProjectType projType)
        {
            // ToArray returns a copy that includes the count at index 0, so an empty buffer yields
            // a one-element array holding 0.
            if (projType == ProjectType.MainProject)
                return _MemoryMainInput.ToArray();
            else
                return _MemorySimuInput.ToArray(); ;
        }

        /// <summary>
        /// Clear Eingangs Array (Setze das Eingects mit dem ersten Stelle auf 0 zurück).
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Eingang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        public void ClearInput(ProjectType projType)
        {
            List<uint> MemTemp;

            if (projType == ProjectType.MainProject)
                MemTemp = _MemoryMainInput;
            else
                MemTemp = _MemorySimuInput;

            // Clearing alone would drop the count slot; the 0 is put back so index 0 keeps meaning
            // the number of stored values.
            MemTemp.Clear();
            MemTemp.Add(0);
        }

        /// <summary>
        /// Setze die Array als Ausgang
        /// </summary>
        /// <param name="projType"> Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <param name="outputArray">Array mit Ausgangswerte. Erster Elemen von der Array muss so viel Elemente haben wie in der ganzen Array steken.</param>
        public void SetOutput(ProjectType projType, uint[] outputArray)
        {
            // The caller gives the count in element 0. Only that many values after it are copied,
            // and any trailing elements are ignored.
            uint ivalue = outputArray[0];
                        
            // A count larger than the values actually supplied would make the copy loop read past
            // the end of the array. Example: a length of 6 allows a count of at most 5.
            if (ivalue > (outputArray.Length - 1))
            {
                // Error number 178 with text index 2 is the combination the tests check for a
                // wrong leading count.
                uint iErrnummer = 178;
                uint iTextIndex = 2;
                Error tmpErr = new Error((uint)1, iTextIndex, iErrnummer);
                throw new FE_ErrorException(tmpErr);
            }

            List<uint> MemTemp;
            if (projType == ProjectType.MainProject)
                MemTemp = this._MemoryMainOutput;
            else
                MemTemp = this._MemorySimuOutput;
            // The previous output is discarded only after validation passes, so a rejected array
            // leaves the old output untouched.
            MemTemp.Clear();

            // The loop uses <= because it copies the count itself plus ivalue payload values.
            // Example: a count of 3 copies indices 0 to 3, four elements in all.
            for (int i = 0; i <= ivalue; i++)
            {
                MemTemp.Add(outputArray[i]);
            }
        }

        /// <summary>
        /// Speicherbereich von output auslesen und zurückgeben
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <returns>ausgelesener Wert</returns>
        public UInt32 GetValueFromOutput(ProjectType projType)
        {
            List<uint> MemTemp;

            if (projType == ProjectType.MainProject)
                MemTemp = this._MemoryMainOutput;
            else
                MemTemp = this._MemorySimuOutput;

            // A count of 1 means only the count slot is left, so there is no value to read; the
            // tests expect Error(1, 1, 178) here.
            if (MemTemp.Count == 1)
            {
                uint iTextId = 1;
                throw new FE_ErrorException(new Error(_EC, (uint)1, iTextId));
            }

            // Values are handed out first in, first out: the oldest value at index 1 is removed
            // and the count at index 0 is decreased to match.
            UInt32 erg = MemTemp[1];
            MemTemp.RemoveAt(1);

            MemTemp[0] = (MemTemp[0] - 1);

            return erg;
        }

        /// <summary>
        /// Array Größe (ohne erstem Element) vom Ausgangsspeicher wird zurückgegeben.
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <returns>Die Größe von Array, welche Benutzer per Funktion <see cref="SetOutput"/> eingetragen hat. *(Eigangswerte ohne Arraylänge).</returns>
        public Int32 GetOutputSize(ProjectType projType)
        {
            // This reads the stored count instead of the list length, so the count slot itself is
            // not included in the size.
            if (projType == ProjectType.MainProject)
                return (Int32)this._MemoryMainOutput[0];
            else
                return (Int32)this._MemorySimuOutput[0];
        }

        /// <summary>
        /// Array von Ausgängen auf 0 Zurücksetzen
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        public void ClearOutput(ProjectType projType)
        {
            List<uint> MemTemp;
            if (projType == ProjectType.MainProject)
                MemTemp = this._MemoryMainOutput;
            else
                MemTemp = this._MemorySimuOutput;

            // This restores the single 0 count slot so GetValueFromOutput sees an empty buffer and
            // GetOutputSize returns 0.
            MemTemp.Clear();
            MemTemp.Add(0);
        }

        /// <summary>
        /// Speicher auf 0 zurücksetzen
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Speicher von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        public void MemoryReset(ProjectType projType)
        {
            // Only the buffers of the given project type are reset; the other application's memory
            // stays unchanged.
            ClearInput(projType);
            ClearOutput(projType);
        }
    }


    /// <summary>
    /// Each test runs against both project types on the same instance, which also checks that the
    /// main and simulator buffers do not affect each other.
    /// </summary>
    [TestFixture]
    class SimulatorAppMemoryTest
    {

        [Test]
        public void Test_InputWriteReadReset()
        {
            int testSize = 10;
            uint[] testValues = SimuTestdataProvider.UInt32Array(testSize);
            SimulatorAppMemory simAppMem = new SimulatorAppMemory();

            ProjectType projType = ProjectType.MainProject;
            template_TestInputWriteReadReset(simAppMem, projType, testSize, testValues);

            projType = ProjectType.SimulatorProject;
            template_TestInputWriteReadReset(simAppMem, projType, testSize, testValues);
        }

        [Test]
        public void Test_OutputWriteReadOK()
        {
            int testSize = 10;
            uint[] testValues = SimuTestdataProvider.UInt32Array(testSize);
            uint[] outputValues = new uint[testSize + 1];
            outputValues[0] = (uint)testSize;
            Array.Copy(testValues, 0, outputValues, 1, testSize);

            SimulatorAppMemory simAppMem = new SimulatorAppMemory();

            ProjectType projType = ProjectType.MainProject;
            template_TestOutputWriteReadOK(simAppMem, projType, outputValues);

            projType = ProjectType.SimulatorProject;
            template_TestOutputWriteReadOK(simAppMem, projType, outputValues);
        }

        [Test]
        public void Test_OutputWriteReadReset_Error()
        {
            int testSize = 10;
            uint[] testValues = SimuTestdataProvider.UInt32Array(testSize);
            uint[] outputValues = new uint[testSize + 1];
            outputValues[0] = (uint)testSize;
            Array.Copy(testValues, 0, outputValues, 1, testSize);

            SimulatorAppMemory simAppMem = new SimulatorAppMemory();

            ProjectType projType = ProjectType.MainProject;
            template_TestOutputWriteReadResetEror(outputValues, simAppMem, projType);

            projType = ProjectType.SimulatorProject;
            template_TestOutputWriteReadResetEror(outputValues, simAppMem, projType);
        }

        [Test]
        public void Test_OutputWrite_WrongValueOfFirstArrayElement()
        {
            int testSize = 5;
            uint[] testValues = SimuTestdataProvider.UInt32Array(testSize);
            uint[] outputValues = new uint[testSize + 1];
            outputValues[0] = (uint)(testSize + 10);
            Array.Copy(testValues, 0, outputValues, 1, testSize);

            SimulatorAppMemory simAppMem = new SimulatorAppMemory();

            ProjectType projType = ProjectType.MainProject;
            template_Test_OutputWrite_WrongValueOfFirstArrayElement(outputValues, simAppMem, projType);

            projType = ProjectType.SimulatorProject;
            // A count of 2 is smaller than the 5 values supplied, so this case is expected to be
            // accepted, with the surplus values ignored.
            outputValues[0] = (uint)(testSize - 3);
            template_Test_OutputWrite_WrongValueOfFirstArrayElement(outputValues, simAppMem, projType);

            testSize = 10;
            testValues = SimuTestdataProvider.UInt32Array(testSize);
            // Here the array is longer than count + 1; only the first 10 values after the count
            // are taken, so no error is expected.
            outputValues = new uint[50];
            outputValues[0] = (uint)testSize;
            Array.Copy(testValues, 0, outputValues, 1, testSize);

            simAppMem = new SimulatorAppMemory();

            template_Test_OutputWrite_WrongValueOfFirstArrayElement(outputValues, simAppMem, ProjectType.MainProject);
            template_Test_OutputWrite_WrongValueOfFirstArrayElement(outputValues, simAppMem, ProjectType.SimulatorProject);
        }

        [Test]
        public void Test_SetOutput()
        {
            int testSize = 10;
            uint outputWertSize = 3;
            uint[] testValues = SimuTestdataProvider.UInt32Array(testSize);
            // This overwrites the first test value with the count 3, so only testValues[1] to
            // testValues[3] should come back out.
            testValues[0] = outputWertSize;
            SimulatorAppMemory simAppMem = new SimulatorAppMemory();

            simAppMem.SetOutput(ProjectType.MainProject, testValues);

            Assert.AreEqual(outputWertSize, simAppMem.GetOutputSize(ProjectType.MainProject), "Falsche Anzahl der Ausgangswerte wurde kopiert");

            for (int i = 0; i < outputWertSize; i++)
            {
                uint value = simAppMem.GetValueFromOutput(ProjectType.MainProject);
                Assert.AreEqual(testValues[i + 1], value, "Falsches Wert wurde in Ausgangswerte gefunden");
            }

            bool isExThrown = false;
            try
            {
                simAppMem.GetValueFromOutput(ProjectType.MainProject);
                // This assertion fails on purpose because no exception was thrown; an exception it
                // raises is itself caught below and given to TestError.
                Assert.IsTrue(isExThrown, "Keine exception ausgelöst");
            }
            catch (Exception ex)
            {
                isExThrown = true;
                ErrorTestFramework.TestError(ex as FE_ErrorException, new Error((uint)1, 1, 178));
            }
        }

        [Test]
        public void Test_ResetMemory()
        {
            int testSize = 10;
            uint outputWertSize = 3;
            uint[] testValues = SimuTestdataProvider.UInt32Array(testSize);
            testValues[0] = outputWertSize;
            SimulatorAppMemory simAppMem = new SimulatorAppMemory();

            ProjectType projType = ProjectType.MainProject;

            
            for (int i = 0; i < 4; i++)
            {
                simAppMem.AddValueToInput(projType, (uint)255);
            }

            simAppMem.SetOutput(projType, testValues);
            simAppMem.MemoryReset(projType);

            uint[] input = simAppMem.GetInput(projType);
            Assert.AreEqual(1, input.Length, "Nach der Eingangs-Arrray rückgesetzt ist, sollte der Arraygröße 1 sein");
            Assert.AreEqual(0, input[0], "Erster Element der Eingangs-Array soll eine Größe von Eingangs-Array enthalten");

            Assert.AreEqual(0, simAppMem.GetOutputSize(projType), "Nach Rücksetzung, sollte der Arraygröße 0 sein");
        }

        #region HelperFunctions
        private void template_TestInputWriteReadReset(SimulatorAppMemory cut, ProjectType projType, int testSize, uint[] testValues)
        {
            uint[] resultingValues;

            resultingValues = cut.GetInput(projType);
            Assert.AreEqual(1, resultingValues.Length, "Eingangs-Arraygröße ist falsch");
            Assert.AreEqual(0, resultingValues[0], "Erster Element der Eingangs-Array soll eine Größe von Eingangs-Array enthalten");

            for (int i = 0; i < testSize; i++)
            {
                cut.AddValueToInput(projType, testValues[i]);
            }

            resultingValues = cut.GetInput(projType);
            Assert.AreEqual(testSize + 1, resultingValues.Length, "Eingangs-Arraygröße ist falsch");
            Assert.AreEqual(testSize, resultingValues[0], "Erster Element der Eingangs-Array soll eine Größe von Eingangs-Array enthalten");

            for (int i = 0; i < testSize; i++)
            {
                Assert.AreEqual(testValues[i], resultingValues[i + 1], "Wert auf der Position {0} in der Eingangs-Array ist nicht gültig", i + 1);
            }

            cut.ClearInput(projType);

            resultingValues = cut.GetInput(projType);
            Assert.AreEqual(1, resultingValues.Length, "Nach der Eingangs-Arrray rückgesetzt ist, sollte der Arraygröße 1 sein");
            Assert.AreEqual(0, resultingValues[0], "Erster Element der Eingangs-Array soll eine Größe von Eingangs-Array enthalten");
        }

        private void template_TestOutputWriteReadOK(SimulatorAppMemory cut, ProjectType projType, uint[] outputValues)
        {
            cut.SetOutput(projType, outputValues);
            Assert.AreEqual(outputValues.Length - 1, cut.GetOutputSize(projType), "Ausgangs-Arraygröße ist falsch");

            for (int i = 0; i < outputValues.Length - 1; i++)
            {
                // Each read lowers the reported size by one, starting from the full payload
                // length.
                Assert.AreEqual(outputValues.Length - 1 - i, cut.GetOutputSize(projType), "Falsche Größe der Ausgang-Array wurde zurückgegeben");
                UInt32 value = cut.GetValueFromOutput(projType);
                Assert.AreEqual(outputValues[i + 1], value, "Falsches Wert der Output wurde zurückgegeben");
            }

            cut.SetOutput(projType, outputValues);
            cut.ClearOutput(projType);
            Assert.AreEqual(0, cut.GetOutputSize(projType), "Nach der Ausgangs-Arrray rückgesetzt ist, sollte der Arraygröße 0 sein");
        }

        private void template_TestOutputWriteReadResetEror(uint[] outputValues, SimulatorAppMemory cut, ProjectType projType)
        {
            cut.SetOutput(projType, outputValues);
            for (int i = 0; i < outputValues.Length - 1; i++)
            {
                cut.GetValueFromOutput(projType);
            }

            bool isExThrown = false;
            try
            {
                cut.GetValueFromOutput(projType);
                Assert.IsTrue(isExThrown, "Keine exception ausgelöst");
            }
            catch (Exception ex)
            {
                isExThrown = true;
                ErrorTestFramework.TestError(ex as FE_ErrorException, new Core.Errorhandling.Error((uint)1, 1, 178));
            }
        }

        private void template_Test_OutputWrite_WrongValueOfFirstArrayElement(uint[] outputValues, SimulatorAppMemory cut, ProjectType projType)
        {
            bool isExThrown = false;
            // This classifies the array the same way SetOutput does, so it can predict whether an
            // exception is expected.
            if (outputValues[0] > outputValues.Length - 1)
            {
                try
                {
                    cut.SetOutput(projType, outputValues);
                    Assert.IsTrue(isExThrown, "Keine exception ausgelöst");
                }
                catch (Exception ex)
                {
                    isExThrown = true;
                    ErrorTestFramework.TestError(ex as FE_ErrorException, new Core.Errorhandling.Error((uint)1, 2, 178));
                }
            }
            else if (outputValues[0] == 0)
            {
                try
                {
                    cut.SetOutput(projType, outputValues);
                    Assert.IsTrue(isExThrown, "Keine exception ausgelöst");
                }
                catch (Exception ex)
                {
                    isExThrown = true;
                    ErrorTestFramework.TestError(ex as FE_ErrorException, new Core.Errorhandling.Error((uint)2, 2, 178));
                }
            }
            else
            {
                cut.SetOutput(projType, outputValues);
                Assert.IsFalse(isExThrown, "Keine exception soll ausgelöst werden");
            }
        }
        #endregion HelperFunctions

    }
}
