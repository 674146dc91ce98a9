/*
 * Reads hardware identifiers through WMI: the processor ID and the baseboard serial number,
 * manufacturer and product. Each call queries Windows Management again and falls back to empty
 * strings when nothing usable is found.
 */
using PosFastFood.DB.customer;
using System;
using System.IO.Compression;
using System.Linq;
using System.Management;

namespace PosFastFood.config
{
    class AppLicence
    {

        /// <summary>
        /// Returns the processorID of the first processor instance that has a non-empty value, or
        /// an empty string when no instance has one.
        /// </summary>
        public string getCPUId()
        {
            ManagementClass mc = new ManagementClass("win32_processor");

            foreach (ManagementObject mo in mc.GetInstances())
            {
                if (mo.Properties["processorID"].Value.ToString() !=null && mo.Properties["processorID"].Value.ToString()!="")
                {
                    return mo.Properties["processorID"].Value.ToString();
                }

            }
            return String.Empty;

        }

        /// <summary>
        /// Copies SerialNumber, Manufacturer and Product from each Win32_BaseBoard instance. If
        /// there are several instances, later ones overwrite earlier values, and a property with no
        /// value keeps its empty default.
        /// </summary>
        public BaseBoard getBaseBoard()
        {
            BaseBoard baseBoard = new BaseBoard();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_BaseBoard");
            
            foreach (ManagementObject wmi in searcher.Get())
            {
                foreach (PropertyData property in wmi.Properties)
                {

                    if (property.Value != null && property.Value != (object)"")
                    {
                        if (property.Name == "SerialNumber")
                        {
                            baseBoard.serialNumber = property.Value.ToString();
                        }


                        if (property.Name == "Manufacturer")
                        {
                            baseBoard.Manufacturer = property.Value.ToString();
                        }

                        if (property.Name == "Product")
                        {
                            baseBoard.Product = property.Value.ToString();
                        }
                    }

                }
            }

            return baseBoard;
        }

        /// <summary>
        /// Every field starts as an empty string, so a field that was never filled is empty rather
        /// than null.
        /// </summary>
        internal class BaseBoard
        {
            public String serialNumber = "";
            public String Product = "";
            public String Manufacturer = "";
        }

    }
}
