/*
 * Fills the form from UserSession and the printer list from PrinterService, and saves both with
 * one button. Printers are added and removed only in the in-memory list, and drawPrinters redraws
 * the grid from it. Nothing reaches the database until save, which writes the settings row first
 * and calls updatePrinters only if that succeeded.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.printer;
using PosFastFood.DB.User;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.admin
{
    /// <summary>
    /// The shop's settings row (name, phones, printer, service, tax, footer, what is allowed,
    /// images, shop type) and its printers.
    /// </summary>
    public class SettingsScreen : Form
    {
        AuthService authService = new AuthService();
        PrinterService printerService = new PrinterService();
        HelperForm helperForm = new HelperForm();
        List<Printer> printers = new List<Printer>();
        /// <summary>
        /// Next free y for field. The save button and the form height are placed from its final
        /// value.
        /// </summary>
        int top = 10;

        private TextBox tb_name, tb_phone1, tb_phone2, tb_printer_name, tb_service, tb_tax, tb_footer, tb_image, tb_qrcode, tb_printer;
        private CheckBox chk_store, chk_wholesale, chk_barcode, chk_expire_date;
        private ComboBox cb_service_type, cb_printer_type;
        private DataGridView gv_printers;

        public SettingsScreen()
        {
            InitializeComponent();
            tb_name.Text = UserSession.shopName;
            tb_phone1.Text = UserSession.phone1;
            tb_phone2.Text = UserSession.phone2;
            tb_printer_name.Text = UserSession.printerName;
            tb_service.Text = UserSession.service.ToString();
            tb_tax.Text = UserSession.tax.ToString();
            tb_footer.Text = UserSession.footerText;
            tb_image.Text = UserSession.logo;
            tb_qrcode.Text = UserSession.qrcode;
            chk_store.Checked = UserSession.allow_store == 1;
            chk_wholesale.Checked = UserSession.allow_wholesale_price == 1;
            chk_barcode.Checked = UserSession.allow_barcode == 1;
            chk_expire_date.Checked = UserSession.allow_expire_date == 1;
            // The first item stands for service type 1 and the second for any other value. Saving
            // adds 1 back to the index.
            cb_service_type.SelectedIndex = UserSession.service_type == 1 ? 0 : 1;
            printers = printerService.getPrinters();
            drawPrinters();
        }

        private void drawPrinters()
        {
            gv_printers.Rows.Clear();
            printers.ForEach(printer => gv_printers.Rows.Add(printer.name, Constants.getPrinterType(printer.type)));
            gv_printers.ClearSelection();
        }

        private void btn_add_printer_Click(object sender, EventArgs e)
        {
            if (helperForm.validData(new List<TextBox> { tb_printer }))
            {
                // New printers get id 0 and a type equal to the list index plus 1.
                printers.Add(new Printer(0, tb_printer.Text, cb_printer_type.SelectedIndex + 1));
                tb_printer.Text = "";
                drawPrinters();
            }
        }

        private void btn_remove_printer_Click(object sender, EventArgs e)
        {
            // Grid rows match the printers list one to one, so the current row's index is also the
            // list index.
            if (gv_printers.CurrentRow != null && gv_printers.CurrentRow.Index < printers.Count)
            {
                printers.RemoveAt(gv_printers.CurrentRow.Index);
                drawPrinters();
            }
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            if (!helperForm.validData(new List<TextBox> { tb_name, tb_service, tb_tax }))
            {
                return;
            }
            // Service and tax must both parse as numbers, and one message covers both.
            if (!helperForm.validNumberWithoutMessage(tb_service.Text) || !helperForm.validNumberWithoutMessage(tb_tax.Text))
            {
                helperForm.erorrMessageNotNumber();
                return;
            }
            // Check boxes are saved as 1 or 0, the values the UserSession flags compare against.
            bool saved = authService.updateSettings(tb_name.Text, tb_phone1.Text, tb_phone2.Text, tb_printer_name.Text, tb_service.Text,
                tb_tax.Text, tb_footer.Text, chk_store.Checked ? 1 : 0, chk_wholesale.Checked ? 1 : 0, chk_barcode.Checked ? 1 : 0,
                chk_expire_date.Checked ? 1 : 0, tb_image.Text, tb_qrcode.Text, cb_service_type.SelectedIndex + 1);
            // If either save fails, no message is shown.
            if (saved && printerService.updatePrinters(printers))
            {
                helperForm.successMessageSaved();
            }
        }

        /// <summary>
        /// Unlike AdminListScreen.field, this version adds the box to Controls and steps down 32.
        /// </summary>
        private T field<T>(T box, string text) where T : Control
        {
            FormBuilder.label(this, text, 260, top, 120);
            box.Location = new Point(10, top);
            box.Size = new Size(240, 24);
            Controls.Add(box);
            top += 32;
            return box;
        }

        /// <summary>
        /// The order of field calls sets the order from top to bottom. top - 40 puts the save
        /// button level with the last check box, and the form height follows top.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            tb_name = field(new TextBox(), "اسم المحل");
            tb_phone1 = field(new TextBox(), "تليفون 1");
            tb_phone2 = field(new TextBox(), "تليفون 2");
            tb_printer_name = field(new TextBox(), "الطابعة");
            tb_service = field(new TextBox(), "الخدمة %");
            tb_tax = field(new TextBox(), "الضريبة %");
            tb_footer = field(new TextBox(), "نص الفاتورة");
            tb_image = field(new TextBox(), "الشعار");
            tb_qrcode = field(new TextBox(), "QR");
            cb_service_type = field(new ComboBox(), "نوع النشاط");
            cb_service_type.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_service_type.Items.AddRange(new object[] { Constants.getServiceType(1), Constants.getServiceType(2) });
            chk_store = field(new CheckBox(), "المخزن");
            chk_wholesale = field(new CheckBox(), "سعر الجملة");
            chk_barcode = field(new CheckBox(), "الباركود");
            chk_expire_date = field(new CheckBox(), "تاريخ الانتهاء");

            gv_printers = FormBuilder.grid(this, "gv_printers", 400, 10, 360, 250, "الطابعة", "النوع");
            tb_printer = FormBuilder.textBox(this, "tb_printer", 400, 270, 170);
            cb_printer_type = FormBuilder.comboBox(this, "cb_printer_type", 580, 270, 180);
            cb_printer_type.Items.AddRange(new object[] { Constants.getPrinterType(Constants.PRINTER_ORDERS), Constants.getPrinterType(Constants.PRINTER_KITCHEN) });
            cb_printer_type.SelectedIndex = 0;
            FormBuilder.button(this, "btn_add_printer", "اضافة طابعة", 400, 304, btn_add_printer_Click, 175);
            FormBuilder.button(this, "btn_remove_printer", "حذف طابعة", 585, 304, btn_remove_printer_Click, 175);
            FormBuilder.button(this, "btn_save", "حفظ", 400, top - 40, btn_save_Click, 360);

            ClientSize = new Size(780, top + 10);
            Name = "SettingsScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "الاعدادات";
            ResumeLayout(false);
        }
    }
}
