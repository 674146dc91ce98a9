/*
 * Holds two fixed strings, returned unchanged by getMacId and getManufacturer, and a static
 * allowSuppliers flag that starts as true and is shared by all code that reads it.
 */
using PosFastFood.config;
using PosFastFood.DB.Order;
using System;
using System.Management;
using static PosFastFood.config.AppLicence;

namespace PosFastFood.config
{
    class LicenceValidation
    {
        String macId = "BFEBFBFF000306C3";
        String Manufacturer = "Hewlett-Packard";

        public static bool allowSuppliers = true;

        public LicenceValidation()
        {
        }

        public String getMacId()
        {
            return this.macId;
        }

        public String getManufacturer()
        {
            return this.Manufacturer;
        }
    }
}
