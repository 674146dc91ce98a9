/*
 * Lists categories as id and name and edits the name through CategoryService. Add and update count
 * as done when the returned category's id is above 0. fill copies the name from the clicked row's
 * second cell.
 */
using PosFastFood.DB;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PosFastFood.Screens.admin
{
    public class CategoriesScreen : AdminListScreen
    {
        CategoryService categoryService = new CategoryService();
        private TextBox tb_name;

        public CategoriesScreen() : base("الاقسام", "#", "الاسم")
        {
            tb_name = field(new TextBox(), "الاسم");
            // field only positions the box, so it is added here before loadItems fills the grid.
            Controls.Add(tb_name);
            loadItems();
        }

        protected override List<object[]> rows()
        {
            return categoryService.getCategories().ConvertAll(category => new object[] { category.id, category.name });
        }

        protected override bool valid()
        {
            return helperForm.validData(new List<TextBox> { tb_name });
        }

        protected override bool add()
        {
            return categoryService.addCategory(tb_name.Text).id > 0;
        }

        protected override bool update(int id)
        {
            return categoryService.updateCategory(id, tb_name.Text).id > 0;
        }

        protected override bool delete(int id)
        {
            return categoryService.deleteCategory(id);
        }

        protected override void fill()
        {
            tb_name.Text = gv_items.Rows[rowIndex].Cells[1].Value.ToString();
        }
    }
}
