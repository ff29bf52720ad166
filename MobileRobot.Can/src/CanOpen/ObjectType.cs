namespace MobileRobot.Can.CanOpen
{
    /// <summary>
    /// CanOpen ObjectType
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// NMT_service
        /// </summary>
        [ObjectTypeAttribute("NMT remote service")]
        NMT_service = 0,

        /// <summary>
        /// SYNC
        /// </summary>
        [ObjectTypeAttribute("SYNC object")]
        SYNC = 128,

        /// <summary>
        /// EMCY
        /// </summary>
        [ObjectTypeAttribute("EMCY object")]
        EMCY= 128,

        /// <summary>
        /// T_PDO1
        /// </summary>
        [ObjectTypeAttribute("Tx Process data object 1")]
        T_PDO1  = 384,

        /// <summary>
        /// R_PDO1
        /// </summary>
        [ObjectTypeAttribute("Rx PDO 1")]
        R_PDO1 = 512,

        /// <summary>
        /// T_PDO2
        /// </summary>
        [ObjectTypeAttribute("Tx PDO 2")]
        T_PDO2 = 640,

        /// <summary>
        /// R_PDO2
        /// </summary>
        [ObjectTypeAttribute("Rx PDO 2")]
        R_PDO2 = 768,

        /// <summary>
        /// T_SDO
        /// </summary>
        [ObjectTypeAttribute("Tx SDO")]
        T_SDO= 1408,

        /// <summary>
        /// R_SDO
        /// </summary>
        [ObjectTypeAttribute("Rx SDO")]
        R_SDO = 1536,

        /// <summary>
        /// NMT_error
        /// </summary>
        [ObjectTypeAttribute("NMT error control")]
        NMT_error = 1792,

        /// <summary>
        /// LMT_services1
        /// </summary>
        [ObjectTypeAttribute("LMT services 1")]
        LMT_services1 = 2020,

        /// <summary>
        /// LMT_services2
        /// </summary>
        [ObjectTypeAttribute("LMT services 2")]
        LMT_services2 = 2021,

        /// <summary>
        /// NMT_identify
        /// </summary>
        [ObjectTypeAttribute("NMT idetify service")]
        NMT_identify = 2022,

        /// <summary>
        /// DBT_services1
        /// </summary>
        [ObjectTypeAttribute("DBT services 1")]
        DBT_services1 = 2023,

        /// <summary>
        /// DBT_services2
        /// </summary>
        [ObjectTypeAttribute("DBT services 2")]
        DBT_services2 = 2024,

        /// <summary>
        /// NMT_services1
        /// </summary>
        [ObjectTypeAttribute("NMT services 1")]
        NMT_services1 = 2025,

        /// <summary>
        /// NMT_services2
        /// </summary>
        [ObjectTypeAttribute("NMT services 2")]
        NMT_services2 = 2026
    }

    /// <summary>
    /// CanOpen ObjectType description
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class ObjectTypeAttribute : System.Attribute
    {
        public ObjectTypeAttribute(string description)
        {
        }
    }
}
