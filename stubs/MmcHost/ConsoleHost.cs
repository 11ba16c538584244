// Stand-in for the MMC 3.0 console, for this project: the console window. Scope tree on the left
// (the snap-in's nodes and, under each node, the nodes of the namespace extensions registered for
// its type), the selected node's FormView control in the middle, and the actions pane on the right
// (the view's actions, then the selection's actions). The public members below are the hooks the
// GUI tests use; they go through the same handlers as a user's clicks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Internal;

namespace MmcHost
{
    public class ConsoleHost : Form
    {
        /// <summary>What the console keeps for a scope node shown in the tree.</summary>
        private sealed class NodeState
        {
            public ScopeNode Node;
            public TreeNode TreeNode;
            public bool Expanded;
            public readonly List<NamespaceExtension> Extensions = new List<NamespaceExtension>();
            public FormView View;
            public EventHandler Changed, ChildrenChanged;
        }

        private const string Placeholder = "\u0001placeholder";

        private readonly TreeView scopeTree = new TreeView();
        private readonly Panel resultPane = new Panel();
        private readonly FlowLayoutPanel actionsPane = new FlowLayoutPanel();
        private readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        private readonly ImageList treeImages = new ImageList();
        private readonly Dictionary<SnapInBase, int> imageOffsets = new Dictionary<SnapInBase, int>();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly SnapIn snapIn;
        private NodeState current;
        private bool actionsPending;

        /// <summary>Opens the console on a standalone snap-in; exchangeNodes adds the stand-in Exchange console nodes.</summary>
        public ConsoleHost(SnapIn snapIn, string title = null, bool exchangeNodes = false)
        {
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            this.snapIn = snapIn;
            Text = title ?? snapIn.GetType().Name;
            Size = new Size(1100, 700);

            treeImages.ColorDepth = ColorDepth.Depth32Bit;
            treeImages.ImageSize = new Size(16, 16);
            treeImages.Images.Add(new Bitmap(16, 16));
            scopeTree.ImageList = treeImages;
            scopeTree.Dock = DockStyle.Fill;
            scopeTree.HideSelection = false;
            scopeTree.BeforeExpand += (s, e) => Expand((NodeState)e.Node.Tag);
            scopeTree.AfterSelect += (s, e) => OnNodeSelected((NodeState)e.Node.Tag);

            resultPane.Dock = DockStyle.Fill;
            actionsPane.Dock = DockStyle.Fill;
            actionsPane.FlowDirection = FlowDirection.TopDown;
            actionsPane.WrapContents = false;
            actionsPane.AutoScroll = true;
            actionsPane.BackColor = SystemColors.Window;

            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
            right.Panel1.Controls.Add(resultPane);
            right.Panel2.Controls.Add(actionsPane);
            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            main.Panel1.Controls.Add(scopeTree);
            main.Panel2.Controls.Add(right);
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.Add(main);
            Controls.Add(statusStrip);
            main.SplitterDistance = 260;
            right.SplitterDistance = right.Width - 220;

            try
            {
                // Snap-in initialization runs here, on the thread that builds the window, and
                // finishes before the window is shown. MMC runs a managed snap-in's code on a
                // thread of its own, separate from its window thread.
                ConsoleCalls.InitializeSnapIn(snapIn);
            }
            catch (Exception ex)
            {
                Report("Snap-in " + Text, ex);
            }
            AddImages(snapIn);
            if (snapIn.RootNode != null)
                AddTreeNode(snapIn.RootNode, scopeTree.Nodes, 0);

            if (exchangeNodes)
                AddExchangeNodes();
        }

        // ---- hooks for tests ------------------------------------------------------------------

        public TreeView ScopeTree { get { return scopeTree; } }

        /// <summary>The view shown in the result pane, or null.</summary>
        public FormView CurrentView { get { return current?.View; } }

        /// <summary>The control shown in the result pane, or null.</summary>
        public Control ResultControl { get { return resultPane.Controls.Count > 0 ? resultPane.Controls[0] : null; } }

        /// <summary>Errors the console caught from snap-in code (also shown in the status bar).</summary>
        public List<string> Errors { get; } = new List<string>();

        /// <summary>
        /// Selects a node as a click would: one name finds the first node of that name in the tree
        /// (expanding as it searches), several names are a path from a top node down.
        /// </summary>
        public ScopeNode SelectNode(params string[] path)
        {
            TreeNode node = FindTreeNode(path);
            Select(node);
            return ((NodeState)node.Tag).Node;
        }

        /// <summary>Expands the node (as the + does) and returns the names of its children.</summary>
        public string[] GetChildren(params string[] path)
        {
            TreeNode node = FindTreeNode(path);
            node.Expand();
            Expand((NodeState)node.Tag);
            return node.Nodes.Cast<TreeNode>().Where(n => n.Name != Placeholder).Select(n => n.Text).ToArray();
        }

        /// <summary>Names of the actions in the actions pane (view actions, then selection actions).</summary>
        public string[] ActionNames
        {
            get
            {
                FlushActions();
                return actionsPane.Controls.OfType<Button>().Select(b => b.Text).ToArray();
            }
        }

        /// <summary>Clicks the action of that name in the actions pane.</summary>
        public void InvokeAction(string displayName)
        {
            FlushActions();
            Button button = actionsPane.Controls.OfType<Button>().FirstOrDefault(b => b.Text == displayName);
            if (button == null)
                throw new ArgumentException("No action '" + displayName + "' in the actions pane.");
            button.PerformClick();
        }

        // ---- scope tree -----------------------------------------------------------------------

        private void AddImages(SnapInBase owner)
        {
            if (imageOffsets.ContainsKey(owner))
                return;
            imageOffsets[owner] = treeImages.Images.Count;
            foreach (Image image in owner.SmallImages.Images)
                treeImages.Images.Add(image);
        }

        private int TreeImage(ScopeNode node, int index)
        {
            int offset;
            SnapInBase owner = node.Owner;
            if (owner == null || !imageOffsets.TryGetValue(owner, out offset) || index < 0 || index >= owner.SmallImages.Images.Count)
                return 0;
            return offset + index;
        }

        private TreeNode AddTreeNode(ScopeNode node, TreeNodeCollection into, int index)
        {
            NodeState state = new NodeState { Node = node };
            TreeNode treeNode = new TreeNode { Tag = state };
            state.TreeNode = treeNode;
            UpdateTreeNode(state);
            into.Insert(index, treeNode);

            state.Changed = (s, e) => OnUiThread(() => UpdateTreeNode(state));
            state.ChildrenChanged = (s, e) => OnUiThread(() => SyncChildren(state));
            node.Changed += state.Changed;
            node.Children.Changed += state.ChildrenChanged;
            SyncChildren(state);
            return treeNode;
        }

        private void UpdateTreeNode(NodeState state)
        {
            state.TreeNode.Text = state.Node.DisplayName;
            state.TreeNode.ImageIndex = TreeImage(state.Node, state.Node.ImageIndex);
            state.TreeNode.SelectedImageIndex = TreeImage(state.Node, state.Node.SelectedImageIndex);
        }

        /// <summary>Makes the tree node's children match the node's children and its extensions' nodes.</summary>
        private void SyncChildren(NodeState state)
        {
            List<ScopeNode> wanted = new List<ScopeNode>(state.Node.Children);
            foreach (NamespaceExtension ext in state.Extensions)
                wanted.AddRange(ext.PrimaryNode.Children);

            TreeNodeCollection nodes = state.TreeNode.Nodes;
            foreach (TreeNode child in nodes.Cast<TreeNode>().ToList())
            {
                NodeState childState = child.Tag as NodeState;
                if (childState == null ? wanted.Count > 0 || state.Expanded || state.Node.HideExpandIcon : !wanted.Contains(childState.Node))
                    RemoveTreeNode(child);
            }

            for (int i = 0; i < wanted.Count; i++)
            {
                if (i < nodes.Count && (nodes[i].Tag as NodeState)?.Node == wanted[i])
                    continue;
                TreeNode existing = nodes.Cast<TreeNode>().FirstOrDefault(n => (n.Tag as NodeState)?.Node == wanted[i]);
                if (existing != null)
                {
                    existing.Remove();
                    nodes.Insert(i, existing);
                }
                else
                {
                    AddTreeNode(wanted[i], nodes, i);
                }
            }

            // Until first expanded, a node that shows its + gets a placeholder child.
            if (wanted.Count == 0 && !state.Expanded && !state.Node.HideExpandIcon && nodes.Count == 0)
                nodes.Add(new TreeNode { Name = Placeholder });
        }

        private void RemoveTreeNode(TreeNode treeNode)
        {
            NodeState state = treeNode.Tag as NodeState;
            if (state != null)
            {
                foreach (TreeNode child in treeNode.Nodes.Cast<TreeNode>().ToList())
                    RemoveTreeNode(child);
                state.Node.Changed -= state.Changed;
                state.Node.Children.Changed -= state.ChildrenChanged;
                foreach (NamespaceExtension ext in state.Extensions)
                    ext.PrimaryNode.Children.Changed -= state.ChildrenChanged;
                if (current == state)
                    ShowState(null);
                Control control = state.View?.Control;
                state.View = null;
                if (control != null)
                    Later(control.Dispose); // the removal may come from that control's own code
            }
            treeNode.Remove();
        }

        /// <summary>First expansion or selection: loads the extensions registered for the node's type.</summary>
        private void Expand(NodeState state)
        {
            if (state.Expanded)
                return;
            state.Expanded = true;
            if (state.Node.NodeType != Guid.Empty)
            {
                foreach (Guid id in SnapInRegistry.NameSpaceExtensions(state.Node.NodeType))
                {
                    try
                    {
                        NamespaceExtension ext = SnapInRegistry.CreateExtension(id);
                        if (ext == null)
                            continue;
                        AddImages(ext);
                        ConsoleCalls.SetPrimaryNode(ext, state.Node);
                        state.Extensions.Add(ext);
                        ext.PrimaryNode.Children.Changed += state.ChildrenChanged;
                        ConsoleCalls.InitializeSnapIn(ext);
                    }
                    catch (Exception ex)
                    {
                        Report("Extension " + id + " for " + state.Node.DisplayName, ex);
                    }
                }
            }
            SyncChildren(state);
        }

        private void AddExchangeNodes()
        {
            // Stand-ins for the Exchange console nodes that the extension snap-in extends.
            ScopeNode exchange = new ScopeNode(Guid.Empty, true) { DisplayName = "Microsoft Exchange (stand-in)" };
            exchange.Children.Add(new ScopeNode(new Guid("4aba5290-f3ee-4811-bfd0-3cec21b9414f"), false) { DisplayName = "Organization Configuration" });
            exchange.Children.Add(new ScopeNode(new Guid("55098a5b-68b2-4549-bfdd-1b7997dc4caa"), false) { DisplayName = "Server Configuration" });
            exchange.Children.Add(new ScopeNode(new Guid("1b436c44-2fa1-49ae-86d8-1120410f160d"), false) { DisplayName = "Recipient Configuration" });
            AddTreeNode(exchange, scopeTree.Nodes, scopeTree.Nodes.Count);
        }

        private TreeNode FindTreeNode(string[] path)
        {
            if (path.Length == 1)
            {
                Queue<TreeNode> queue = new Queue<TreeNode>(scopeTree.Nodes.Cast<TreeNode>());
                while (queue.Count > 0)
                {
                    TreeNode node = queue.Dequeue();
                    if (node.Name == Placeholder)
                        continue;
                    if (node.Text == path[0])
                        return node;
                    Expand((NodeState)node.Tag);
                    foreach (TreeNode child in node.Nodes)
                        queue.Enqueue(child);
                }
                throw new ArgumentException("No node '" + path[0] + "' in the scope tree.");
            }

            TreeNodeCollection level = scopeTree.Nodes;
            TreeNode found = null;
            foreach (string name in path)
            {
                if (found != null)
                {
                    Expand((NodeState)found.Tag);
                    level = found.Nodes;
                }
                found = level.Cast<TreeNode>().FirstOrDefault(n => n.Name != Placeholder && n.Text == name);
                if (found == null)
                    throw new ArgumentException("No node '" + string.Join("/", path) + "' in the scope tree.");
            }
            return found;
        }

        // ---- result pane ----------------------------------------------------------------------

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (scopeTree.Nodes.Count > 0 && current == null)
            {
                Select(scopeTree.Nodes[0]);
                scopeTree.Nodes[0].Expand();
            }
        }

        /// <summary>Selects a tree node; AfterSelect shows it (called here too when the tree has no handle yet).</summary>
        private void Select(TreeNode node)
        {
            scopeTree.SelectedNode = node;
            if (current != node.Tag)
                OnNodeSelected((NodeState)node.Tag);
        }

        private void OnNodeSelected(NodeState state)
        {
            if (state == null || state == current)
                return;
            Expand(state);
            if (state.View == null)
            {
                try
                {
                    state.View = ConsoleCalls.CreateView(state.Node);
                    if (state.View != null)
                    {
                        FormView view = state.View;
                        view.ActionsPaneItems.Changed += (s, e) => OnViewChanged(view);
                        view.SelectionData.Changed += (s, e) => OnViewChanged(view);
                    }
                }
                catch (Exception ex)
                {
                    Report("View of " + state.Node.DisplayName, ex);
                }
            }
            if (state.TreeNode.TreeView != null)
                ShowState(state);
        }

        private void ShowState(NodeState state)
        {
            current = state;
            resultPane.Controls.Clear();
            if (state?.View?.Control != null)
            {
                state.View.Control.Dock = DockStyle.Fill;
                resultPane.Controls.Add(state.View.Control);
                try
                {
                    ConsoleCalls.Show(state.View);
                }
                catch (Exception ex)
                {
                    Report("Showing " + state.Node.DisplayName, ex);
                }
            }
            ScheduleActions();
        }

        // ---- actions pane ---------------------------------------------------------------------

        private void OnViewChanged(FormView view)
        {
            OnUiThread(() =>
            {
                if (current?.View == view)
                    ScheduleActions();
            });
        }

        /// <summary>Rebuilds the pane once the current event is handled (a click may change its own list).</summary>
        private void ScheduleActions()
        {
            if (actionsPending)
                return;
            actionsPending = true;
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)FlushActions); // else ActionNames/InvokeAction flush it
        }

        private void FlushActions()
        {
            if (!actionsPending)
                return;
            actionsPending = false;
            RebuildActions();
        }

        private void RebuildActions()
        {
            actionsPending = false;
            actionsPane.SuspendLayout();
            foreach (Control c in actionsPane.Controls.Cast<Control>().ToList())
                c.Dispose();
            actionsPane.Controls.Clear();

            if (current != null)
            {
                FormView view = current.View;
                AddHeader(current.Node.DisplayName);
                if (view != null)
                {
                    AddItems(view.ActionsPaneItems, a => ConsoleCalls.Action(view, a));
                    if (view.SelectionData.ActionsPaneItems.Count > 0)
                    {
                        AddHeader(view.SelectionData.DisplayName);
                        AddItems(view.SelectionData.ActionsPaneItems, a => ConsoleCalls.SelectionAction(view, a));
                    }
                }
            }
            actionsPane.ResumeLayout();
        }

        private void AddHeader(string text)
        {
            actionsPane.Controls.Add(new Label
            {
                Text = text,
                Font = new Font(Font, FontStyle.Bold),
                AutoSize = false,
                Width = 200,
                Height = 22,
                TextAlign = ContentAlignment.MiddleLeft,
                BackColor = SystemColors.ControlLight
            });
        }

        private void AddItems(ActionsPaneItemCollection items, Action<Microsoft.ManagementConsole.Action> call)
        {
            foreach (ActionsPaneItem item in items.ToList())
            {
                Microsoft.ManagementConsole.Action action = item as Microsoft.ManagementConsole.Action;
                if (action == null)
                {
                    // Any item that is not an Action is drawn here as a plain separator line, a
                    // group of actions included. MMC shows a group's actions under it.
                    actionsPane.Controls.Add(new Label { AutoSize = false, Width = 200, Height = 2, BorderStyle = BorderStyle.Fixed3D });
                    continue;
                }
                Button button = new Button
                {
                    Text = action.DisplayName,
                    FlatStyle = FlatStyle.Flat,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Width = 200,
                    Height = 24,
                    ForeColor = SystemColors.HotTrack
                };
                button.FlatAppearance.BorderSize = 0;
                toolTip.SetToolTip(button, action.Description);
                button.Click += (s, e) =>
                {
                    try
                    {
                        call(action);
                    }
                    catch (Exception ex)
                    {
                        Report("Action " + action.DisplayName, ex);
                    }
                };
                actionsPane.Controls.Add(button);
            }
        }

        // ---- helpers --------------------------------------------------------------------------

        /// <summary>Runs on the UI thread: now if already there, else posted.</summary>
        private void OnUiThread(MethodInvoker work)
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(work);
            else
                work();
        }

        /// <summary>Runs after the current event (at once when the window has no handle yet).</summary>
        private void Later(MethodInvoker work)
        {
            if (IsHandleCreated)
                BeginInvoke(work);
            else
                work();
        }

        /// <summary>
        /// An exception from snap-in code is caught and recorded in Errors, in the status bar and
        /// on standard error, and the console goes on running. MMC shows an error dialog for an
        /// exception a snap-in throws.
        /// </summary>
        private void Report(string what, Exception ex)
        {
            Exception inner = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
            string message = what + ": " + inner.GetType().Name + ": " + inner.Message;
            Errors.Add(message);
            status.Text = message;
            Console.Error.WriteLine(message);
            Console.Error.WriteLine(inner.StackTrace);
        }
    }
}
