/*
 * Holds one firmware entry; index starts at -1 and the strings stay empty until assigned.
 */
using System;
namespace CommonData
{
    public class Firmware
	{
        public object Tag;
        public object activationIndicator;
        public int index = -1;
        public String name = "";
        public String version = "";
        public String status = "";
        public Firmware()
		{
            
		}
    }
}
