using System;
using System.Linq;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Static generators of reproducible test arrays, where each method builds an array of the
    /// requested length.
    /// </summary>
    public class SimuTestdataProvider
    {
        /// <summary>
        /// Every random generator below seeds a new Random with this value, so repeated calls with
        /// the same size return identical arrays.
        /// </summary>
        private const int SEED = 12345;
        
        public static bool[] BoolArray(int size)
        {
            bool[] arr = new bool[size];
            Random rnd = new Random(SEED);
            for (int i = 0; i < size; i++)
            {
                // Next(2) yields 0 or 1, and only 1 becomes true.
                arr[i] = rnd.Next(2) == 1 ? true : false;
            }
            return arr;
        }

        public static byte[] BitMaskArray(int size)
        {
            byte[] arr = new byte[size];
            byte val = 0b00000000;
            for (int i = 0; i < size; i++)
            {
                // The shift count cycles 0 to 7, so size 10 gives 1, 2, 4, 8, 16, 32, 64, 128, 1,
                // 2.
                arr[i] = (byte) (0b11111111 & (1 << val));
                val = val < 7 ? (byte)(val + 1) : (byte)0;
            }
            return arr;
        }

        public static byte[] ByteArray(int size)
        {
            byte[] arr = new byte[size];
            Random rnd = new Random(SEED);
            rnd.NextBytes(arr);
            return arr;
        }

        public static UInt16[] UInt16Array(int size)
        {
            UInt16[] arr = new UInt16[size];
            Random rnd = new Random(SEED);
            for (int i = 0; i < size; i++)
            {
                // The upper bound of Next is exclusive, so values fall in 0 to 65534.
                arr[i] = (UInt16)rnd.Next(0xFFFF);
            }
            return arr;
        }

        public static UInt32[] UInt32Array(int size)
        {
            UInt32[] arr = new UInt32[size];
            
            Random rnd = new Random(SEED);
            for (int i = 0; i < size; i++)
            {
                // One Next call cannot cover 32 bits, so 30 random high bits are shifted up by 2
                // and joined with 2 random low bits, spanning 0 to 0xFFFFFFFF.
                UInt32 v30 = (UInt32)rnd.Next(0x40000000);
                UInt32 v2 = (UInt32)rnd.Next(4);
                arr[i] = (v30 << 2) | v2; // random 32-Bit-value  
            }
            return arr;
        }

        public static byte[] Repeated8TimesDeviceNums(int maxDeviceNum)
        {
            byte[] arr = new byte[maxDeviceNum];

            byte value = 0;
            byte count = 0; 
            for (int i = 0; i < maxDeviceNum; i++)
            {               
                arr[i] = value;
                // Each number is written eight times before moving on: indices 0 to 7 get 0, and
                // indices 8 to 15 get 1.
                if (count >= 7)
                {
                    value++;
                    count = 0;
                }
                else {
                    count++;
                }
            }
            return arr;
        }

        public static byte[] ShuffledDeviceNums(int maxDeviceNum)
        {
            byte[] arr = new byte[maxDeviceNum];

            byte value = 0;
            int i;
            for (i = 0; i < maxDeviceNum; i++)
            {                
                // Values run 0 to 254 and then restart, so index 255 holds 0 and 255 itself never
                // appears.
                if (value >= 255)
                {
                    value = 0;
                }
                arr[i] = value;
                value++;
            }
            // it's just to get the array unsorted (random order):
            Random rnd = new Random(SEED);
            // Sorting by a random key per element shuffles the array, and the fixed seed makes the
            // order repeatable.
            var arr2 = arr.OrderBy(x => rnd.Next()).ToArray();
            return arr2;
        }
    }   // end public class SimuTestdataProvider
}   // end namespace Cyvofen.Fmsc.Simulator.Memory
