/*
 * A menu group control: a title plus a vertical list of clickable entries added at run time. Each
 * Add wraps a label in a bordered row inside _sp. Clicking a label bolds it, unbolds the others in
 * this group, and passes its text and its stored object to XNavControl.ContentClick. Clicking the
 * header toggles the group through XNavControl's open state.
 */
using SOLMERIO.Controller;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;


namespace SOLMERIO.Menu
{
    public partial class MenuControl_Item : UserControl 
    {
        /// <summary>
        /// Every label added to this group, used to reset their font weight on each click. Labels
        /// of other MenuControl_Item instances are not touched.
        /// </summary>
        List<Label> _menuList = new List<Label>();
        /// <summary>
        /// Overwritten on each Add, so after several calls it refers only to the last row.
        /// </summary>
        Border bd;

        public MenuControl_Item()
        {
            InitializeComponent();
        }

        public MenuControl_Item(string title)
        {
            InitializeComponent();
            _title.Content = title;
        }
        
        public void Add(string title, object obj)
        {
            bd = new Border()
            {
                Height = 30,
                BorderBrush = Brushes.LightGray,
                Margin = new System.Windows.Thickness(5, 0, 5, 3),
                BorderThickness = new System.Windows.Thickness(0,0,0,1),
            };

            Label xLabel = new Label()
            {
                Content = title,
                Cursor = Cursors.Hand,
                FontWeight = FontWeights.Normal,
                Margin = new Thickness(5f, 0f, 0f, 0f),
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Foreground = new SolidColorBrush(Color.FromRgb(102, 102, 102)),
            };
            // The lambda captures obj, so each entry passes on the object given at its own Add
            // call.
            xLabel.MouseLeftButtonUp += (s, e) =>
            {
                foreach(Label label in _menuList)
                {
                    label.FontWeight = FontWeights.Normal;
                }

                (s as Label).FontWeight = FontWeights.Bold;
                XNavControl.ContentClick((s as Label).Content.ToString(), obj);
            };

            bd.Child = xLabel;
            _menuList.Add(xLabel);
            _sp.Children.Add(bd);
        }


        private void NavHeader_Click(object s, MouseButtonEventArgs e)
        {
            Border bd = s as Border;

            if (XNavControl.IsOpen(bd))
            {
                XNavControl.Close(bd);
            }
            else
            {
                XNavControl.Open(bd);
            }
        }
    }
}
