using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

/// <summary>DataGridView с поддержкой Drag and Drop</summary>
public class DragDropAbleDataGridView : DataGridView
{
    /// <summary>
    /// Public switch for external file drops; when false, a file dragged in gets the None effect,
    /// so the drop is refused.
    /// </summary>
    public bool externDragDropAbility = true;
    /// <summary>
    /// Set when a left press on an already selected row is held back, so that the mouse-up can
    /// replay it.
    /// </summary>
    private bool onCellMouseDownCanceled;
    private bool copyWithRemoving;
    private Color dataGridViewColor;
    private Timer dataGridViewEffectDelay;
    private bool dragAndDropToDataGridView;

    /// <summary>
    /// Dead zone around the press point. A drag starts only once the pointer leaves it, and Empty
    /// means no drag may start.
    /// </summary>
    private Rectangle dragDropRectangle;
    private int dragDropSourceIndex;
    /// <summary>
    /// Row above which the drop line is drawn; -1 means no line, and a value of RowCount or more
    /// draws the line under the last row.
    /// </summary>
    private int dragDropCurrentIndex = -1;

    private DataGridViewRow currentRow;
    /// <summary>
    /// Rows marked by CopySelected; PasteSelected inserts these row objects themselves when
    /// cutting, or clones of them when copying.
    /// </summary>
    private List<DataGridViewRow> dataGridRowBuffer = new List<DataGridViewRow>();

    /// <summary>Конструктор</summary>
    public DragDropAbleDataGridView()
    {
        // Устанавливаем свойство привязки в true, чтобы учитывать перетаскиваемые строки
        this.AllowDrop = true;
    }

    /// <summary>Обработчик события двойного клика по клетке таблицы</summary>
    /// <param name="e"></param>
    protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex != -1 && e.RowIndex != -1)
        {
            // BeginEdit can throw for cells that cannot be edited; the double click is then just
            // ignored.
            try { BeginEdit(true); }
            catch { };
        }
        else EndEdit();
        base.OnCellDoubleClick(e);
    }

    /// <summary>Обработчик события клика по клетке таблицы</summary>
    /// <param name="e"></param>
    protected override void OnCellClick(DataGridViewCellEventArgs e)
    {
        // Если кликнули вне клетки таблицы, то запрещаем редактирование
        if (e.ColumnIndex == -1 || e.RowIndex == -1) EndEdit();
        base.OnCellClick(e);
    }

    /// <summary>Обработчик события нажатия клавиши</summary>
    /// <param name="keyData">Ключ</param>
    /// <returns>Успешноть обработки события</returns>
    protected override bool ProcessDialogKey(Keys keyData)
    {
        // Masks off Shift/Ctrl/Alt so that Enter with any modifier also ends the edit.
        Keys key = (keyData & Keys.KeyCode);
        if (key == Keys.Enter)
        {
            EndEdit();
            // Returning true consumes Enter, so the grid neither moves to the next row nor passes
            // the key to the form.
            return true;
        }
        return base.ProcessDialogKey(keyData);
    }

    /// <summary>Обработчик события нажатия клавиши</summary>
    /// <param name="e">Параметры события</param>
    /// <returns>Успешноть обработки события</returns>
    protected override bool ProcessDataGridViewKey(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            EndEdit();
            return true;
        }
        return base.ProcessDataGridViewKey(e);
    }

    /// <summary>Обработчик события нажатия кнопки</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // A plain left press only; pressing Ctrl and Shift together also lands here, because
            // the comparisons are exact.
            if (Control.ModifierKeys != Keys.Control && Control.ModifierKeys != Keys.Shift)
            {
                // При нажатии неконстантной клавиши происходит множественное выделение строк. 
                // Из-за этого активная клетка не готова к редактированию 
                // Если это произошло, блокируем обработку OnMouseDown() и вызываем ее во время события mouse_up()
                if (e.RowIndex != -1 && Rows[e.RowIndex].Selected == true)
                {
                    // Without the deferral, the base handler would reduce a multi-row selection to
                    // one row and break dragging several rows.
                    this.onCellMouseDownCanceled = true;
                    return;
                }

            }
            else
            {
                // Обеспечиваем множественное выделение строк с помощью клавиш Ctrl и Shift
                base.OnCellMouseDown(e);
                if (e.RowIndex == -1 || e.ColumnIndex == -1) return;
                // Syncs row selection with the clicked cell, so a Ctrl+click can deselect the
                // whole row again.
                Rows[e.RowIndex].Selected = Rows[e.RowIndex].Cells[e.ColumnIndex].Selected;
                // Promotes every other row with a selected cell to a fully selected row, since the
                // drag and copy code works on SelectedRows.
                foreach (DataGridViewCell cell in this.SelectedCells)
                {
                    if (cell.RowIndex != e.RowIndex)
                    {
                        if (Rows[cell.RowIndex].Selected == false)
                        {
                            Rows[cell.RowIndex].Selected = true;
                        }
                    }
                }
                return;
            }
        }

        // Обеспечиваем выделение строки по нажатию правой кнопки мыши
        if (e.Button == MouseButtons.Right && e.RowIndex != -1 && Rows[e.RowIndex].Selected == false)
        {
            this.ClearSelection();
            Rows[e.RowIndex].Selected = true;
        }
        base.OnCellMouseDown(e);
    }

    /// <summary>Обработчик отжатия кнопки</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
    {
        // Right and middle releases skip the base mouse-up too.
        if (e.Button != MouseButtons.Left) return;

        // Если было вызвано OnMouseDown, то запускаем его.
        if (this.onCellMouseDownCanceled == true)
        {
            this.onCellMouseDownCanceled = false;
            // Replays the held-back press only if the pointer was released without dragging, so
            // the click still sets the current cell.
            base.OnCellMouseDown(e);
        }
        base.OnCellMouseUp(e);
    }

    /// <summary>Копирование/вырезание строк в буфер</summary>
    /// <param name="copyWithRemoving">Переключение между вырезанием и копированием</param>
    public void CopySelected(bool copyWithRemoving)
    {
        // Вырезание и копирование в буфер не поддерживается для источников данных
        if (this.DataSource != null) return;

        if (this.SelectedRows.Count == 0) return;

        // A new copy or cut replaces the buffer rather than adding to it.
        dataGridRowBuffer.Clear();

        foreach (DataGridViewRow row in this.SelectedRows)
            this.dataGridRowBuffer.Add(row);

        this.copyWithRemoving = copyWithRemoving;

        ShowCopyEffect();
    }

    /// <summary>Эффект вставки</summary>
    public void ShowCopyEffect()
    {
        // The grid colour is saved here and restored by the timer 200 ms later. A second call
        // before the tick keeps the colour saved by the first.
        if (dataGridViewEffectDelay == null || !dataGridViewEffectDelay.Enabled) dataGridViewColor = this.GridColor;
        this.GridColor = Color.Black;
        this.BorderStyle = BorderStyle.None;
        if (dataGridViewEffectDelay == null)
        {
            // The timer is made once and reused, so the Tick handler is attached only once.
            dataGridViewEffectDelay = new Timer();
            dataGridViewEffectDelay.Interval = 200;
            dataGridViewEffectDelay.Tick += dataGridViewEffectDelay_Tick;
        }
        dataGridViewEffectDelay.Start();
    }

    /// <summary>Обработчик отмены таймера</summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dataGridViewEffectDelay_Tick(object sender, EventArgs e)
    {
        Timer timer = (Timer)sender;
        timer.Stop();
        this.GridColor = this.dataGridViewColor;
        this.BorderStyle = BorderStyle.FixedSingle;
    }

    /// <summary>Вставка выделенных строк</summary>
    public void PasteSelected()
    {
        // Вставка из буфера не поддерживается для источников данных
        if (this.DataSource != null) return;
        if (dataGridRowBuffer.Count == 0) return;
        int index = this.Rows.Count;
        // Pastes below the current row, or at the end when there is none.
        if (this.CurrentRow != null) index = this.CurrentRow.Index + 1;
        // Если удаление, то удаляем строки
        if (copyWithRemoving == true)
        {
            // A cut pastes only once; later pastes fall into the copy branch and insert clones.
            copyWithRemoving = false;
            // The cut rows leave the grid; one above the target moves the target up by one.
            foreach (DataGridViewRow row in dataGridRowBuffer)
            {
                if (row.Index < index) index--;
                Rows.Remove(row);
            }

            // Each row goes in at the same index, so the buffer order comes out reversed.
            foreach (DataGridViewRow row in dataGridRowBuffer)
                Rows.Insert(index, row);
        }
        else
        {
            // Если без удаления, то оставляем строки
            foreach (DataGridViewRow row in dataGridRowBuffer)
                Rows.Insert(index, (DataGridViewRow)row.Clone());
        }
    }

    /// <summary>При входе на DataGridView перетаскиваемой строки</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnDragEnter(DragEventArgs e)
    {
        // A file drop from outside marks the drag as external, so OnDragOver does not treat it as
        // reordering rows.
        if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
        {
            this.dragAndDropToDataGridView = true;
            if (!externDragDropAbility) e.Effect = DragDropEffects.None;
            else e.Effect = DragDropEffects.Copy;
        }
        base.OnDragEnter(e);
    }

    /// <summary>При нажатии кнопки мыши на строку при ее перетаскивании</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Any press inside the grid starts a possible internal drag and clears the external flag.
        this.dragAndDropToDataGridView = false;
        if (this.AllowDrop)
        {
            DataGridView.HitTestInfo hitTestInfo = this.HitTest(e.X, e.Y);
            if (hitTestInfo.RowIndex > -1)
            {
                //Вычисляем размер прямоугольника с центром посредине,
                // чтобы скрывать область и проверки на вхождение, где мы сможем делать перетаскивание.
                Size dragSize = SystemInformation.DragSize;
                // The dead zone is centred on the press, e.g. with a 4x4 DragSize, a press at
                // (100,50) gives the rectangle (98,48)-(102,52).
                dragDropRectangle = new Rectangle(
                  new Point(e.X - (dragSize.Width / 2),
                      e.Y - (dragSize.Height / 2)),
                  dragSize);

                this.dragDropSourceIndex = hitTestInfo.RowIndex;
                currentRow = CurrentRow;
            }
            else
                dragDropRectangle = Rectangle.Empty;
        }
        else
            dragDropRectangle = Rectangle.Empty;

        base.OnMouseDown(e);
    }

    /// <summary>При движении кнопки мыши</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (this.AllowDrop 
            && (e.Button & MouseButtons.Left) == MouseButtons.Left
            && dragDropRectangle != Rectangle.Empty
            && !dragDropRectangle.Contains(e.X, e.Y)
           )
        {
            // An open editor is committed first, so the edited value moves with its row.
            this.EndEdit();
            // проходим процесс перетаскивания
            this.DoDragDrop(SelectedRows, DragDropEffects.Move);
        }
        base.OnMouseMove(e);
    }

    /// <summary>При проведении над DataGridView</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnDragOver(DragEventArgs e)
    {
        if (!dragAndDropToDataGridView)
        {
            if (this.AllowDrop)
            {
                // Узнаем, куда можжно поставить строку
                Point clientPoint = this.PointToClient(new Point(e.X, e.Y));

                // Получаем текущий индекс перетаскивания из съездившей строки
                DataGridView.HitTestInfo hitTestInfo = this.HitTest(clientPoint.X, clientPoint.Y);
                int currentIndex = hitTestInfo.RowIndex;

                // Outside any row: the header refuses the drop, and empty space below the rows
                // means "append at the end".
                if (currentIndex == -1)
                {
                    if (hitTestInfo.Type == DataGridViewHitTestType.ColumnHeader)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    currentIndex = this.Rows.Count;
                }

                e.Effect = DragDropEffects.Move;

                // Keeps whole rows selected during the drag, because a cell-only selection would
                // not be moved.
                foreach (DataGridViewCell cell in this.SelectedCells)
                {
                    if (this.Rows[cell.RowIndex].Selected == false)
                    {
                        this.Rows[cell.RowIndex].Selected = true;
                    }
                }
                // Repaints only when the target row changes, to avoid flicker on every mouse move.
                if (dragDropCurrentIndex != currentIndex)
                {
                    dragDropCurrentIndex = currentIndex;
                    // чтобы нарисовать линию, показывающую перетасовку строк, нужно перерисовать таблицу
                    this.Invalidate();
                }
            }
        }
        else
        {
            Point clientPoint = this.PointToClient(new Point(e.X, e.Y));
            int currentIndex = this.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
            if (dragDropCurrentIndex != currentIndex)
            {
                dragDropCurrentIndex = currentIndex;
                // линия, показывающая перетасовку строк
                this.Invalidate();
            }
        }
        base.OnDragOver(e);
    }

    /// <summary>Отрисовка таблицы</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
    {
        // Нужно ли нарисовать линию?
        if (dragDropCurrentIndex > -1)
        {
            if ((e.RowIndex == this.dragDropCurrentIndex) && (dragDropCurrentIndex < RowCount))
            {
                // Рисуем линию в начале
                Pen pen = new Pen(Color.Red, 3);
                e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Top - 1, e.CellBounds.Right, e.CellBounds.Top - 1);
                pen.Dispose();
            }
            else if (dragDropCurrentIndex >= RowCount)
            {
                // Рисуем линию в конце
                Pen pen = new Pen(Color.Red, 3);
                e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
                pen.Dispose();
            }
        }
        base.OnCellPainting(e);
    }

    /// <summary>При выходе перетаскиваемой строки из таблицы или отмене перетаскивания</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnDragLeave(EventArgs e)
    {
        // The drop line is taken away, since no drop follows here.
        dragDropCurrentIndex = -1;
        this.Invalidate();
        base.OnDragLeave(e);
    }

    /// <summary>При бросании на таблицу строки</summary>
    /// <param name="e">Параметры события</param>
    protected override void OnDragDrop(DragEventArgs e)
    {
        // После завершения действия, нужно обработать реального индекса
        dragDropCurrentIndex = -1;

        // Вычисляем индокс назначения из событий
        Point clientPoint = this.PointToClient(new Point(e.X, e.Y));
        DataGridView.HitTestInfo hitTestInfo = this.HitTest(clientPoint.X, clientPoint.Y);
        // HitTest takes client coordinates, while the event gives screen ones, hence the
        // PointToClient above.
        int dragToIndex = hitTestInfo.RowIndex;

        // Если при перетаскивании выбрана последняя строка, сдвигаем на единицу в конец
        if (dragToIndex == -1 && hitTestInfo.Type != DataGridViewHitTestType.ColumnHeader)
            dragToIndex = this.Rows.Count;

        // Only an internal move drop with something selected, and at least two rows, reorders
        // anything.
        if (!e.Data.GetDataPresent(DataFormats.FileDrop, false)
            && e.Effect == DragDropEffects.Move
            && SelectedRows.Count != 0
            && Rows.Count > 1) // нельзя перетаскивать одну строку
        {
            if (DataSource == null)
            {
                // Вставить/найти строку
                foreach (DataGridViewRow row in SelectedRows)
                {
                    // Removing a row above the target shifts the target up by one, as in the
                    // bound branch below.
                    if (dragToIndex > row.Index) dragToIndex--;
                    // The row object is removed and reinserted, not cloned, so its cell values and
                    // styles go with it.
                    Rows.Remove(row);
                    Rows.Insert(dragToIndex, row);
                }
            }
            else
            {
                Object currentItem = null;
                BindingSource bindingSourceHelp = new BindingSource();
                BindingSource bindingSource = new BindingSource();
                bindingSource.DataSource = DataSource;

                // Вставить/найти строку
                foreach (DataGridViewRow row in SelectedRows)
                {
                    // Removing a row above the target shifts the target up by one, e.g. moving row
                    // 2 to index 5 leaves it at index 4.
                    if (dragToIndex > row.Index) dragToIndex--;

                    Object item = bindingSource[row.Index];
                    bindingSourceHelp.Add(item);

                    // Remembers the bound item behind the row that was current at mouse-down, to
                    // restore focus on it after the move.
                    if (this.Rows[row.Index] == this.currentRow)
                        currentItem = item;

                    // The row is removed from the data source, not the grid, since bound grids do
                    // not allow removing rows directly.
                    bindingSource.RemoveAt(row.Index);
                }

                if (dragToIndex < 0)
                {
                    dragToIndex = 0;
                    // A negative target ends up at the end of the list, since the assignment of 0
                    // is overwritten at once.
                    dragToIndex = bindingSource.Count;
                }
                else if (dragToIndex >= bindingSource.Count)
                    dragToIndex = bindingSource.Count;

                bool isFindCurrentRow = false;
                foreach (Object item in bindingSourceHelp)
                {
                    bindingSource.Insert(dragToIndex, item);
                    if (item == currentItem)
                    {
                        if (CurrentCell != null)
                        {
                            // Moves the current cell to the moved item, so the editor stays on the
                            // same data after the move.
                            CurrentCell = this[CurrentCell.ColumnIndex, dragToIndex];
                            CancelEdit();
                        }
                        isFindCurrentRow = true;
                    }
                }
                if (isFindCurrentRow == false)
                    if (CurrentCell != null)
                    {
                        CurrentCell = this[CurrentCell.ColumnIndex, dragToIndex];
                        CancelEdit();
                    }

                ClearSelection();
                // Items were inserted at one index in turn, so they sit in a block starting at
                // dragToIndex; this reselects that block.
                for (int i = 0; i < bindingSourceHelp.Count; i++)
                {
                    Rows[dragToIndex++].Selected = true;
                }
                bindingSourceHelp.Clear();
                // Reassigning the source makes the grid rebind to the changed list.
                DataSource = DataSource;
            }
        }
        base.OnDragDrop(e);
    }
}
