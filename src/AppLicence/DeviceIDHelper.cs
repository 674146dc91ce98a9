/*
 * Builds a device fingerprint from the user name, machine name, OS version and MAC address, so
 * changing any of these changes the result.
 */
using DeviceId;

namespace PosFastFood.AppLicence
{
    class DeviceIDHelper
    {
        public string getDeviceID()
        {
            var deviceId = new DeviceIdBuilder()
            .AddUserName()
            .AddMachineName()
            .AddOsVersion()
            .AddMacAddress()
            .ToString();

            return deviceId;
        }
    }
}
