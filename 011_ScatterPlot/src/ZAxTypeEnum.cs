/*
 * Byte-backed enum with four values, Konstanta and three time-based kinds, numbered 0 to 3.
 */
namespace ScatterPlot {
    
    public enum ZAxTypeEnum : byte {
        
        Konstanta = 0,
        
        Time = 1,
        
        TimeOfDay = 2,

        TimeOfWeek = 3,
    }
}
