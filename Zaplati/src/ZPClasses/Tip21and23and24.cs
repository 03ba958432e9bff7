/*
 * Defines three hourly earnings pay items in the Начисления group, each listing its items from the
 * pera table by its own pero_tip value. Tip53 computes the month amount as hours times the hourly
 * rate and shows the hours as its data. Tip54 inherits all of that from Tip53, while Tip52 keeps
 * Tip51's calculation. Carrying an item into the next month saves it through DobaviDB, and Tip53
 * clears the hours first.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Zaplati;
using Zaplati.ZPClasses;

namespace Zaplati.ZPClasses
{
    //ТИП ЗАДЪРЖАНИЕ = НЕТ 
    [ImeGrupa("Начисления", new string[] { "Часове::4:6", "Сума за 1 час::5:15", "Сума за месеца::5:15" }, @"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 52", podGrID = true)]
    [Serializable]
    public class Tip52 : Tip51
    {
        public Tip52(int pero_id, int schet_id)
            : base(pero_id, schet_id)
        {
        }
        public Tip52(int pero_id, Schetovodna schet)
            : base(pero_id, schet)
        {
        }
        public Tip52()
            : base()
        {
            // This runs after the base constructor, so this type tag replaces any tag Tip51
            // assigned.
            enTipPero = TIP_PERO.t52_NT52_TYPE;
            this.fChasove = this.fSuma = 0;
        }
        //КОПИРАЙ СЛЕД МЕСЕЦ

        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return this.DobaviDB(trans);
        }
    }
    //ТИП ЗАДЪРЖАНИЕ = НЕТ 
    [ImeGrupa("Начисления", new string[] { "Часове::4:6", "Сума за 1 час::5:15", "Сума за месеца::5:15" }, @"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 53", podGrID = true)]
    [Serializable]
    public class Tip53 : Tip51
    {
        public Tip53(int pero_id, int schet_id)
            : base(pero_id, schet_id)
        {
        }
        public Tip53(int pero_id, Schetovodna schet)
            : base(pero_id, schet)
        {
        }
        public Tip53()
            : base()
        {
            enTipPero = TIP_PERO.t53_NT53_TYPE;
            this.fChasove = 0;
            this.fSuma = 0;
        }
        // For example, 8 hours displays as "8н.ч./мес".
        public override String danni { get { return fChasove + "н.ч./мес"; } }
        //КОПИРАЙ СЛЕД МЕСЕЦ

        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            // Hours are cleared before saving, so next month's copy keeps the rate but starts with
            // no hours worked.
            fChasove = 0;
            return this.DobaviDB(trans);
        }
        public override string pokajiDanni()
        {
            // The code is right-aligned in 3 characters and the name left-aligned in 32, so rows
            // line up in a list.
            return string.Format("{0,3}. {1,-32}{2}", iKodPero.ToString(), sImePero, danni);
        }
        protected override decimal SmetniSuma()
		{
			base.SmetniSuma();
            // Math.Round with no mode rounds halves to even, so 10.5 hours gives 10 days, while
            // the amount below rounds halves away from zero.
            iDniPero = (int) Math.Round(fChasove, 0);
            // For example, 10.5 hours at 12.345 per hour gives 129.6225, which is stored as
            // 129.62.
            return Math.Round(fChasove * fSuma, 2, MidpointRounding.AwayFromZero);
		}
    }
    //ТИП ЗАДЪРЖАНИЕ = НЕТ 
    [ImeGrupa("Начисления", new string[] { "Часове::4:6", "Сума за 1 час::5:15", "Сума за месеца::5:15" }, @"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 54", podGrID = true)]
    [Serializable]
    public class Tip54 : Tip53
    {
        public Tip54(int pero_id, int schet_id)
            : base(pero_id, schet_id)
        {
        }
        public Tip54(int pero_id, Schetovodna schet)
            : base(pero_id, schet)
        {
        }
        public Tip54()
            : base()
        {
            // Tip53's constructor has already set the t53 tag, and this line overwrites it.
            enTipPero = TIP_PERO.t54_NT54_TYPE;
            this.fChasove = this.fSuma = 0;
        }
        //КОПИРАЙ СЛЕД МЕСЕЦ

        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            // Unlike Tip53, the hours are not cleared here, so the copy carries this month's hours
            // forward.
            return this.DobaviDB(trans);
        }
    }

}
