/*
 * Holds the settings for a switch as plain settable properties, grouped by switch behaviour.
 * Property initializers supply the defaults. Nothing here checks the values or links them to each
 * other, so any range tighter than a byte's 0 to 255 is left to the code that reads them.
 */
namespace garteNex.Models
{
    public class WSwitchPropertiesModel : PropertyModel
    {
        //switch value
        public int group { get; set; }

        public byte switched_Upper { get; set; } = 100;
        public byte switched_Lower { get; set; }
        public byte switched_Trans { get; set; }

        //go to x
        public byte go2_Target { get; set; } = 10;
        public byte go2_Trans { get; set; }

        //go to x 60%
        public byte go2O_Target { get; set; } = 50;
        public byte go2O_OvTime { get; set; } = 15;
        public byte go2O_Trans { get; set; }

        //go to x 100%
        public byte go2T_Target { get; set; } = 100;
        public byte go2T_DimTime { get; set; } = 15;
        public byte go2T_DimLvl { get; set; } = 50;
        public byte go2T_BaseT { get; set; } = 15;
        public byte go2T_BaseL { get; set; }
        public byte go2T_Trans { get; set; }

        //go to *
        public byte go2_Target2 { get; set; } = 20;
        public byte go2_Target3 { get; set; } = 30;
        public byte go2_Target4 { get; set; } = 40;
        public byte go2_Target5 { get; set; } = 50;
        public byte go2_Target6 { get; set; } = 60;
        public byte go2_Target7 { get; set; } = 70;
        public byte go2_Target8 { get; set; } = 80;

        //step up
        public byte stepDUp_Upper { get; set; } = 100;
        public byte stepDUp_Step { get; set; } = 20;
        public byte stepDUp_Trans { get; set; }

        //step down
        public byte stepDDown_Step { get; set; } = 20;
        public byte stepDDown_Base { get; set; }
        public byte stepDDown_Trans { get; set; }
    }

}
