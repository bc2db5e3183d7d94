/*
 * A ListBox that starts a Move drag of an item's DataContext once the mouse, with the left button
 * held, moves farther than the system drag distance from where it was pressed. A press on a
 * TextBlock whose Tag is "0", or on a Grid named GridEnd, sets ss and blocks the drag until the
 * button is released. The move handler checks the element under the cursor again, because it can
 * differ from the pressed one. Every item container is given AllowDrop so items can be drop
 * targets.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace ObbeRex.UserControl
{
    public class DragAndDropListBox<T> : ListBox where T : class
    {
        /// <summary>
        /// 拖动起始点
        /// </summary>
        private Point _dragStartPoint;

        /// <summary>
        /// When true, moves are ignored. Presses on any element other than a TextBlock or Grid
        /// leave the value from the last press or release.
        /// </summary>
        bool ss;
        /// <summary>
        /// 在指定节点的可视化树上按类型查找父项。
        /// </summary>
        /// <typeparam name="P">要查找的父项类型。</typeparam>
        /// <param name="child">查找的起始节点。</param>
        /// <returns>匹配的父项；如果未找到父项，则返回 null。</returns>
        private P FindVisualParent<P>(DependencyObject child)
            where P : DependencyObject
        {
            // Get the parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            // We've reached the end of the tree
            if (parentObject == null)
            {
                // Reached at the root of the visual tree. For a reference type P this is null.
                return default(P);
            }

            // The check starts at the child's parent, so a child that is itself a P is never
            // returned.
            P parent = parentObject as P;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                // use recursion to proceed with next level
                return FindVisualParent<P>(parentObject);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DragAndDropListBox()
        {
            this.PreviewMouseMove += ListBox_PreviewMouseMove;
            this.PreviewMouseLeftButtonDown += ListBoxItem_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonUp += ListBoxItem_PreviewMouseLeftButtonUp;
            //列表项接受拖拽
            Style itemContainerStyle = new Style(typeof(ListBoxItem));
            itemContainerStyle.Setters.Add(new Setter(UIElement.AllowDropProperty, true));

            // This replaces any container style set before, and a style assigned later in markup
            // would replace this one and drop AllowDrop.
            this.ItemContainerStyle = itemContainerStyle;
        }

        /// <summary>
        /// 按钮放开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ListBoxItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ss = false;
        }

        /// <summary>
        /// 按下按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ListBoxItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is TextBlock)
            {
                TextBlock t = (TextBlock)e.OriginalSource;
                if (t != null)
                {
                    if (t.Tag != null)
                    {
                        // Compared through ToString, so a Tag of the int 0 or the string "0" both
                        // block the drag.
                        if(t.Tag.ToString() == "0")
                        {
                            ss = true;
                        }
                        else
                        {
                            ss = false;
                        }
                    }
                    else
                    {
                        ss = false;
                    }
                }
            }

            if (e.OriginalSource is Grid)
            {
                Grid t = (Grid)e.OriginalSource;
                if (t != null)
                {
                    if (t.Name == "GridEnd")
                    {
                        ss = true;
                    }
                    else
                    {
                        ss = false;
                    }
                }
            }

            // Taken relative to the window root (null), the same reference the move handler uses,
            // so the two points can be subtracted.
            _dragStartPoint = e.GetPosition(null);
        }

        /// <summary>
        /// 开始拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!ss)
            {
                Point mousePos = e.GetPosition(null);
                // Example: press at (100,50), now at (103,50), so diff is (-3,0). The drag starts
                // only if 3 is greater than MinimumHorizontalDragDistance.
                Vector diff = _dragStartPoint - mousePos;

                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    //是否达到拖拽触发阈值
                    if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                        Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        ListBox listBox = sender as ListBox;
                        // Since the handler is attached to this list, sender is this ListBox.
                        if (listBox.IsEnabled == false)
                            return;
                        // Found from the element under the cursor now, not where the press began.
                        // It is null over empty list space.
                        ListBoxItem item = FindVisualParent<ListBoxItem>(((DependencyObject)e.OriginalSource));
                        //不能拖出最后一个
                        if (e.OriginalSource is TextBlock)
                        {
                            TextBlock t = (TextBlock)e.OriginalSource;
                            if (t != null)
                            {
                                if (t.Tag != null)
                                {
                                    if (t.Tag.ToString() == "0")
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        
                        if (e.OriginalSource is Grid)
                        {
                            Grid t = (Grid)e.OriginalSource;
                            if (t != null)
                            {
                                if (t.Name == "GridEnd")
                                {
                                    return;
                                }
                            }
                        }

                        //不能拖空
                        if (item != null)
                        {
                            // DoDragDrop blocks until the drop ends. The data passed is the item's
                            // bound object, not the container.
                            DragDrop.DoDragDrop(item, item.DataContext, DragDropEffects.Move);
                        }
                    }
                }
            }
        }
    }
}
