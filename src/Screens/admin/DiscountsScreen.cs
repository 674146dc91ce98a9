/*
 * Lists discounts as id, name and amount, and sends the name and amount as text to
 * DiscountService. Add and update count as done when the returned id is above 0.
 */
using PosFastFood.DB.Discount;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PosFastFood.Screens.admin
{
    /// <summary>
    /// The discounts that the sale screen offers, each a percentage of the sub total.
    /// </summary>
    public class DiscountsScreen : AdminListScreen
    {
        DiscountService discountService = new DiscountService();
        private TextBox tb_name;
        private TextBox tb_amount;

        public DiscountsScreen() : base("الخصومات", "#", "الاسم", "النسبة %")
        {
            tb_name = field(new TextBox(), "الاسم");
            tb_amount = field(new TextBox(), "النسبة %");
            // Both boxes are added here because field only positions them.
            Controls.AddRange(new Control[] { tb_name, tb_amount });
            loadItems();
        }

        protected override List<object[]> rows()
        {
            // The order of values must match the headers given to the base: #, name, amount.
            return discountService.getDiscounts().ConvertAll(discount => new object[] { discount.id, discount.name, discount.amount });
        }

        protected override bool valid()
        {
            // validNumber runs only when validData passes.
            return helperForm.validData(new List<TextBox> { tb_name, tb_amount }) && helperForm.validNumber(tb_amount.Text);
        }

        protected override bool add()
        {
            return discountService.addDiscount(tb_name.Text, tb_amount.Text).id > 0;
        }

        protected override bool update(int id)
        {
            return discountService.updateDiscount(id, tb_name.Text, tb_amount.Text).id > 0;
        }

        protected override bool delete(int id)
        {
            return discountService.deleteDiscount(id);
        }

        protected override void fill()
        {
            tb_name.Text = gv_items.Rows[rowIndex].Cells[1].Value.ToString();
            // Cell 2 holds the amount exactly as rows put it, so the box gets back the text the
            // grid shows.
            tb_amount.Text = gv_items.Rows[rowIndex].Cells[2].Value.ToString();
        }
    }
}
