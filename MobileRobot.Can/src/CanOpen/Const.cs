namespace MobileRobot.Can.CanOpen
{
    public sealed class Const
    {
        public const byte cSTART1 = 250;                 //'Startzeichen 1
        public const byte cSTART2 = 245;                 
        public const byte cEND1 = 175;                   //'Endezeichen 1
        public const byte cEND2 = 95;

        public const byte cPosSTART1 = 0;                //'Starzeichen1 im Array
        public const byte cPosSTART2 = 1;                //'Startzeichen2 im Array
        public const byte cPosCONTROL = 2;               //'Controlbyte im Array
        public const byte cPosLENGTH  = 3;               //'Laengenbyte im Array
        public const byte cPosData    = 4;               //'Index fuer Datenanfang im Array
        public const byte cPosCRC     = 4;               //'CRC byte im Array
        public const byte cPosEND1 = 5;                  //'Endezeichen1 im Array
        public const byte cPosEND2 = 6;                  //'Endezeichen2 im Array
        public const byte cMsgLENGTH = 7;                //'Gesamtlänge des Arrays

        public const byte cReady      = 0;
        public const byte cInitCan    = 1;
        public const byte cInitMC0_7  = 2;
        public const byte cInitMC8_14 = 3;
        public const byte cInitTime   = 4;
        public const byte cDisCan     = 6;
        public const byte cDisMC0_7   = 7;
        public const byte cDisMC8_14  = 8;
        public const byte cPause      = 10;
        public const byte cCAN_RX     = 11;
        public const byte cCAN_TX     = 12;
        public const byte cCAN_ERROR  = 13;
   }
}
