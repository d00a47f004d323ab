/*
 * Connects the editor's built-in undo and redo to the toolbar and menu. Init hooks TextChanged on
 * the main form's rich text box and must run before Undo or Redo. After each change, undo or redo,
 * the undo and redo buttons and menu items are enabled from the box's CanUndo and CanRedo. Each
 * change also triggers the modified-file check.
 */
using System;
using System.Windows.Forms;
using TypePal.Services.View;

namespace TypePal.Services
{
    internal static class UndoRedoManager
    {
        private const int TimeThresholdInSeconds = 0;
        private static RichTextBox textBox;
        private static System.Collections.Generic.Stack<string> undoStack = new();
        private static System.Collections.Generic.Stack<string> redoStack = new();
        private static System.Collections.Generic.Stack<int> undoSelectionStartStack = new();
        private static System.Collections.Generic.Stack<int> redoSelectionStartStack = new();
        internal static void Init()
        {
            // Detaching from the previous box first means a second Init never leaves two handlers
            // on one change.
            if(textBox != null)
            {
                textBox.TextChanged -= TextChanged;
            }
            textBox = Kernel.mainForm.richTextBox;
            textBox.TextChanged += TextChanged;
        }

        internal static void Undo()
        {
            textBox.Undo();
            RefreshToolbarState();
        }

        internal static void Redo()
        {
            textBox.Redo();
            RefreshToolbarState();
        }
        internal static void TextChanged(object? sender, EventArgs e)
        {
            RefreshToolbarState();
            Action.CheckFileModified();
        }
        internal static void PushText()
        {

        }
        private static void RefreshToolbarState()
        {
            ToolStripButton undoBtn = Kernel.mainForm.UndoToolStripButton;
            ToolStripButton redoBtn = Kernel.mainForm.RedoToolStripButton;

            ToolStripMenuItem redoMenu = Kernel.mainForm.RedoToolStripMenuItem;
            ToolStripMenuItem undoMenu = Kernel.mainForm.UndoToolStripMenuItem;

            // Buttons and menu items read the same two flags, so both places always agree.
            redoBtn.Enabled = Kernel.textBox.CanRedo;
            undoBtn.Enabled = Kernel.textBox.CanUndo;

            redoMenu.Enabled = Kernel.textBox.CanRedo;
            undoMenu.Enabled = Kernel.textBox.CanUndo;
        }
    }
}
