using System;
using System.Data;
using CheckUpBE;
using CheckUpBF;

// Creates a check-up package, reads it back and updates it through Tc_mealBF.
class Program
{
    static void Main()
    {
        // The clients run under the Chinese culture; the jobs' date texts follow it.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        var bf = new Tc_mealBF();
        string err = "";
        var meal = new Tc_mealBE { Meal_name = "入职体检" + DateTime.Now.Ticks % 100000, Meal_type_id = 1, Use_state_id = 1, Create_by = 1, Price = 260m, S_price = 260m, Discount = 1m, Memo = "example" };
        bf.Insert(meal, ref err, 1);
        Console.WriteLine("insert: " + (err == "" ? "ok" : err));

        DataRow row = bf.GetByPym("rztj").Select("meal_name = '" + meal.Meal_name + "'")[0];
        Console.WriteLine("read:   {0} {1} price={2} pym={3}", row["meal_id"], row["meal_name"], row["price"], row["pym"]);

        meal.Meal_id = Convert.ToInt32(row["meal_id"]);
        meal.Price = 198.5m;
        meal.Modify_by = 1;
        bf.UpDate(meal, ref err, 1);
        row = bf.GetDateByID(meal.Meal_id).Rows[0];
        Console.WriteLine("update: " + (err == "" ? "ok" : err) + ", price now " + row["price"]);

        bf.Insert(meal, ref err, 1);
        Console.WriteLine("insert again: " + err);
    }
}
