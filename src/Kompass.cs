/*
 * Compass reading from a sensor driver. HTCCompass opens the "SEN0:" device with CreateFile,
 * registering the sensor service first if the open fails, and then sends DIO_INIT through
 * DeviceIoControl. Each Angle read calls updateData, which has DIO_READ fill a ten-byte native
 * block that is copied into buffer. devHandle is the shared state: initCompass opens it only while
 * it is zero, and shutdownCompass sends DIO_QUIT and closes it. Start is optional because Angle
 * initialises on first use.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace GPSPosition
{
    public interface IKompass
    {
        double Angle { get; }
        bool IsValid { get; }

        void Start();
        void Stop();
        void Reset();
    }
    public class HTCCompass : IKompass
    {
        #region Importierung C Funktionen
        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LocalAlloc(int uFlags, int uBytes);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int RegisterService(string lpszType, int dwIndex, string lpszLib, int dwInfo);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CreateFile(string lpFileName, int dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DeviceIoControl([In] IntPtr hDevice, [In] int dwIoControlCode, [In] IntPtr lpInputBuffer, [In] int nInBufferSize, [Out] IntPtr lpOutBuffer, [In] int nOutBufferSize, out int lpBytesReturned, [In] IntPtr lpOverlapped);
        #endregion

        private const int DIO_INIT = unchecked (0x03000001);
        private const int DIO_QUIT = unchecked(0x03000002);
        private const int DIO_READ = unchecked(0x03000003);
        private const Int64 INVALID_HANDLE_VALUE = -1;

        /// <summary>
        /// Zero means no open device; initCompass and shutdownCompass check it to decide whether to
        /// open or to close.
        /// </summary>
        private IntPtr devHandle = new IntPtr();
        private int srvHandle;
        /// <summary>
        /// Set by Start and by Angle from initCompass's result, and cleared by Stop.
        /// </summary>
        private bool ready;

        /// <summary>
        /// buffer holds 10 bytes as five short values.
        /// first 3 values are x, y, z axis, the 4th is angle, the 5th is status.
        /// </summary>
        public short[] buffer = new short[5];


        /// <summary>
        /// Opens the device on first use, then reads fresh values on each get. It returns -1 when
        /// the device can't be opened or the read fails, and otherwise the fourth buffer value.
        /// </summary>
        public double Angle { get { if (!ready) ready = initCompass(); if (!ready || !updateData()) return -1; return buffer[3];} }

        public bool IsValid { get { return ready; } }

        public void Start() { ready = initCompass(); }
        public void Stop() { shutdownCompass(); ready = false; }
        /// <summary>
        /// Stop clears ready even if DIO_QUIT fails. The handle then stays set, so Start's
        /// initCompass returns true without a new DIO_INIT.
        /// </summary>
        public void Reset() { Stop(); Start(); }

        public bool initCompass()
        {
	        // An already open handle counts as initialised, so no second DIO_INIT is sent.
	        if(devHandle != IntPtr.Zero) 
                return true;

	        // Open the SENSOR device
	        devHandle = CreateFile("SEN0:", 0, 0, IntPtr.Zero, 3, 128, IntPtr.Zero);
	        // A failed open leads to registering the sensor service and one retry of the open.
	        if ((((int)devHandle) == INVALID_HANDLE_VALUE) || (devHandle == IntPtr.Zero)) 
            {
		        devHandle = IntPtr.Zero;
		        // Register the sensor service

		        srvHandle = RegisterService("SEN", 0, "HTCSensorService.dll", 0x00000001);
		        if (srvHandle == 0) 
			        return false;
                devHandle = CreateFile("SEN0:", 0, 0, IntPtr.Zero, 3, 128, IntPtr.Zero);
		        if ((((int)devHandle) == INVALID_HANDLE_VALUE) || (devHandle == IntPtr.Zero)) 
			        return false;
	        }
	        int dat = 0;
	        if (DeviceIoControl(devHandle,DIO_INIT,IntPtr.Zero, 0, IntPtr.Zero,0,out dat, IntPtr.Zero) == 0)
	        {
		        // Without init the handle is closed, so the next call opens and initializes again.
		        CloseHandle(devHandle);
		        devHandle = IntPtr.Zero;
		        return false;
	        }

	        return true;
        }

        public bool shutdownCompass()
        {
            if (devHandle != IntPtr.Zero) 
            {
	            int dat = 0;
	            if(DeviceIoControl(devHandle, DIO_QUIT,IntPtr.Zero, 0, IntPtr.Zero, 0, out dat, IntPtr.Zero) == 0)
		            return false;
	            // The handle is closed and cleared only after a successful quit; on failure it stays
	            // set and Stop still marks not ready.
	            CloseHandle(devHandle);
	            devHandle = IntPtr.Zero;
            }
            return true;
        }

        /// <summary>
        /// Lists the last read values, one per line, without reading the device.
        /// </summary>
        public override string ToString()
        {
            return "X: " + buffer[0] + "\r\n" +
                "Y: " + buffer[1] + "\r\n" +
                "Z: " + buffer[2] + "\r\n" +
                "A: " + buffer[3] + "\r\n" +
                "S: " + buffer[4] + "\r\n";
        }

        public bool updateData()
        {
	        byte[] data = new byte[10];
            IntPtr ptr = new IntPtr();

            // Without an open handle nothing is allocated and buffer stays unchanged.
            if (devHandle == IntPtr.Zero)
                return false;

            //copy to unmanaged data
            ptr = LocalAlloc(0x0040, data.Length);//0x0040 == LPTR
            System.Runtime.InteropServices.Marshal.Copy(data, 0, ptr, data.Length);

            // call c function
            int dat = 0;
            int result = DeviceIoControl(devHandle, DIO_READ, IntPtr.Zero, 0, ptr, data.Length, out dat, IntPtr.Zero);

            //copy back to managed data
            System.Runtime.InteropServices.Marshal.Copy(ptr, data, 0, data.Length);

            // Reservierten Speicher wieder freigeben
            if (ptr != IntPtr.Zero) 
                LocalFree(ptr);

            // On a failed read the block has still been freed, and buffer keeps the values from
            // the last successful read.
            if(result == 0)
                return false;

            // The ten bytes fill the five shorts in the platform's byte order, two bytes per
            // value.
            Buffer.BlockCopy(data, 0, buffer, 0, data.Length);
            return true;
        }
    }
}
