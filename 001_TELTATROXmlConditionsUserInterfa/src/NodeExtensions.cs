using System.Drawing;
using TELTATRO.AppKit;
using TELTATRO.XmlConditionsKit;

namespace TELTATRO.XmlConditionsUserInterfaceKit;

/// <summary>
/// Provides extension methods for drawing and layout of node elements.
/// </summary>
public static class NodeExtensions
{
    /// <summary>
    /// Draws the node based on its type using the provided drawing context.
    /// </summary>
    /// <param name="node">The node to be drawn.</param>
    /// <param name="cxt">The drawing context providing graphics and style properties.</param>
    public static void Draw(this Node node, ExpressionDisplayContext cxt)
    {
        // Dispatch covers only these four node types; any other Node subclass is silently skipped
        // and draws nothing.
        if (node is BinaryOperatorNode binaryOperatorNode)
        {
            DrawBinaryOperatorNode(binaryOperatorNode, cxt);
        }
        else if (node is GroupUnaryOperatorNode groupUnaryOperatorNode)
        {
            DrawGroupUnaryOperatorNode(groupUnaryOperatorNode, cxt);
        }
        else if (node is NotUnaryOperatorNode notUnaryOperatorNode)
        {
            DrawNotUnaryOperatorNode(notUnaryOperatorNode, cxt);
        }
        else if (node is TagReferenceNode tagReferenceNode)
        {
            DrawTagReferenceNode(tagReferenceNode, cxt);
        }
    }

    /// <summary>
    /// Performs the layout calculations for the given node based on its specific type.
    /// </summary>
    /// <param name="node">The node whose layout needs to be calculated.</param>
    /// <param name="cxt">The display context providing necessary parameters such as graphics and control.</param>
    public static void Layout(this Node node, ExpressionDisplayContext cxt)
    {
        // Layout must run before Draw, since drawing reads the Bounds and TextSize that layout
        // stores on each node.
        if (node is BinaryOperatorNode binaryOperatorNode)
        {
            LayoutBinaryOperatorNode(binaryOperatorNode, cxt);
        }
        else if (node is GroupUnaryOperatorNode groupUnaryOperatorNode)
        {
            LayoutGroupUnaryOperatorNode(groupUnaryOperatorNode, cxt);
        }
        else if (node is NotUnaryOperatorNode notUnaryOperatorNode)
        {
            LayoutNotUnaryOperatorNode(notUnaryOperatorNode, cxt);
        }
        else if (node is TagReferenceNode tagReferenceNode)
        {
            LayoutTagReferenceNode(tagReferenceNode, cxt);
        }
    }

    /// <summary>
    /// Draws a binary operator node on the provided graphics context, including its operands and operator representation.
    /// </summary>
    /// <param name="node">The binary operator node to be drawn.</param>
    /// <param name="cxt">The context providing the drawing environment and styles.</param>
    static void DrawBinaryOperatorNode(BinaryOperatorNode node, ExpressionDisplayContext cxt)
    {
        // Operands are drawn before this box, so the operator box is painted last and stays on top
        // where they touch.
        DrawContext g = new DrawContext(cxt.Graphics);
        if (node.Operand1 != null)
        {
            Draw(node.Operand1, cxt);
        }

        if (node.Operand2 != null)
        {
            Draw(node.Operand2, cxt);
        }

        g.FillRoundRect(cxt.OperatorBrush, node.Bounds, 3);
        g.DrawRoundRect(cxt.BorderPen, node.Bounds, 3);
        // Centers the text vertically in the line; the half text height is truncated, so with a
        // line of 20 and text of 13.6, y is Bounds.Y + 10 - 6 = Bounds.Y + 4.
        var y = node.Bounds.Y + (node.Bounds.Height / 2 - (int)(node.TextSize.Height / 2.0));
        // The 2-pixel inset sits inside the 6 pixels that layout added to the measured width.
        var x = node.Bounds.X + 2;
        g.DrawString(node.Token.Text, cxt.Control.Font, Brushes.Black, x, y);
    }

    /// <summary>
    /// Renders a group unary operator node including its operand and parentheses on the display context.
    /// </summary>
    /// <param name="node">The group unary operator node to be drawn.</param>
    /// <param name="cxt">The display rendering context providing graphics and control information.</param>
    static void DrawGroupUnaryOperatorNode(GroupUnaryOperatorNode node, ExpressionDisplayContext cxt)
    {
        Graphics g = cxt.Graphics;
        // A group with no operand places its parentheses around its own zero-width bounds.
        Node leftNode = node.Operand?.LeftMost() ?? node;
        Node rightNode = node.Operand?.RightMost() ?? node;
        var y = leftNode.Bounds.Y + (leftNode.Bounds.Height / 2 - (int)(node.TextSize.Height / 2.0));
        // The parenthesis is drawn just left of the leftmost operand, in room the layout is
        // expected to leave; TextSize holds the measured width of "(".
        var x = leftNode.Bounds.X - (int)node.TextSize.Width;
        g.DrawString("(", cxt.Control.Font, Brushes.Black, x, y);
        if (node.Operand != null)
        {
            Draw(node.Operand, cxt);
        }

        // The closing parenthesis is placed against the right edge of the rightmost operand and
        // centered on that operand's line.
        y = rightNode.Bounds.Y + (rightNode.Bounds.Height / 2 - (int)(node.TextSize.Height / 2.0));
        x = rightNode.Bounds.Right;
        g.DrawString(")", cxt.Control.Font, Brushes.Black, x, y);
    }

    /// <summary>
    /// Draws a NOT unary operator node on the graphics context.
    /// </summary>
    /// <param name="node">The NOT unary operator node to be drawn.</param>
    /// <param name="cxt">The expression display context containing graphical information.</param>
    static void DrawNotUnaryOperatorNode(NotUnaryOperatorNode node, ExpressionDisplayContext cxt)
    {
        DrawContext g = new DrawContext(cxt.Graphics);
        if (node.Operand != null)
        {
            Draw(node.Operand, cxt);
        }


        g.FillRoundRect(cxt.OperatorBrush, node.Bounds, 3);
        g.DrawRoundRect(cxt.BorderPen, node.Bounds, 3);
        var y = node.Bounds.Y + (node.Bounds.Height / 2 - (int)(node.TextSize.Height / 2.0));
        // The inset here is 3, one more than the binary operator's, within the same 6-pixel
        // padding.
        var x = node.Bounds.X + 3;
        g.DrawString(node.Token.Text, cxt.Control.Font, Brushes.Black, x, y);
    }

    /// <summary>
    /// Draws a tag reference node including its color and text at the specified location on the display.
    /// </summary>
    /// <param name="node">The tag reference node to be drawn.</param>
    /// <param name="cxt">The context providing graphical and display information for drawing the node.</param>
    static void DrawTagReferenceNode(TagReferenceNode node, ExpressionDisplayContext cxt)
    {
        DrawContext g = new DrawContext(cxt.Graphics);
        // A tag box is only outlined, not filled, so the swatch and text sit on the control
        // background.
        g.DrawRoundRect(cxt.BorderPen, node.Bounds, 3);
        var y = node.Bounds.Y;
        var x = node.Bounds.X + 3;
        Rectangle colorRect = new Rectangle
        {
            Width = cxt.ColorSize.Width,
            Height = cxt.ColorSize.Height,
            X = x,
            Y = y + (node.Bounds.Height / 2 - (cxt.ColorSize.Height / 2))
        };
        cxt.FillTagColor(node.Token.Text, colorRect);
        // The text starts after the swatch plus ColorSpacing, matching the width added in layout.
        x += colorRect.Width + cxt.ColorSpacing;
        y = node.Bounds.Y + (node.Bounds.Height / 2 - (int)(node.TextSize.Height / 2.0));
        g.DrawString(node.Token.Text, cxt.Control.Font, Brushes.Black, x, y);
    }

    /// <summary>
    /// Performs layout operations for a binary operator node within the given display context.
    /// </summary>
    /// <param name="node">The binary operator node to be laid out.</param>
    /// <param name="cxt">The expression display context which provides layout-related utilities and parameters.</param>
    static void LayoutBinaryOperatorNode(BinaryOperatorNode node, ExpressionDisplayContext cxt)
    {
        if (node.Operand1 != null)
        {
            // Operands are laid out in reading order: left operand first, then this operator, then
            // the right operand; AcceptNode is expected to advance cxt.X and cxt.Y.
            Layout(node.Operand1, cxt);
        }

        node.TextSize = cxt.Graphics.MeasureString(node.Token.Text, cxt.Control.Font);
        int width = (int)node.TextSize.Width;
        int height = cxt.LineHeight;
        // Six pixels of horizontal padding around the text; a width of 40.7 becomes 40 + 6 = 46.
        width += 6;
        node.Bounds = new Rectangle(cxt.X, cxt.Y, width, height);
        cxt.AcceptNode(node);
        if (node.Operand2 != null)
        {
            Layout(node.Operand2, cxt);
        }
    }

    /// <summary>
    /// Calculates the layout of a group unary operator node in the context of the display.
    /// </summary>
    /// <param name="node">The group unary operator node to be laid out.</param>
    /// <param name="cxt">The context providing layout and drawing information for the node.</param>
    static void LayoutGroupUnaryOperatorNode(GroupUnaryOperatorNode node, ExpressionDisplayContext cxt)
    {
        // Only the "(" width is measured, and the same size is reused to place ")" when drawing.
        node.TextSize = cxt.Graphics.MeasureString("(", cxt.Control.Font);
        // The group takes zero width in the flow, so its Bounds only mark the position where the
        // operand begins.
        int width = 0;
        int height = cxt.LineHeight;
        node.Bounds = new Rectangle(cxt.X, cxt.Y, width, height);
        cxt.AcceptNode(node);

        if (node.Operand != null)
        {
            Layout(node.Operand, cxt);
        }
    }

    /// <summary>
    /// Performs the layout calculations for a NOT unary operator node by measuring its size and position
    /// within the provided display context.
    /// </summary>
    /// <param name="node">The NOT unary operator node being laid out.</param>
    /// <param name="cxt">The context containing layout and measurement tools for the expression display.</param>
    static void LayoutNotUnaryOperatorNode(NotUnaryOperatorNode node, ExpressionDisplayContext cxt)
    {
        // The NOT operator is placed before its operand, which is laid out after it.
        node.TextSize = cxt.Graphics.MeasureString(node.Token.Text, cxt.Control.Font);
        int width = (int)node.TextSize.Width;
        int height = cxt.LineHeight;
        width += 6;
        node.Bounds = new Rectangle(cxt.X, cxt.Y, width, height);
        cxt.AcceptNode(node);
        if (node.Operand != null)
        {
            Layout(node.Operand, cxt);
        }
    }

    /// <summary>
    /// Performs the layout calculation for a tag reference node.
    /// </summary>
    /// <param name="node">The tag reference node to layout.</param>
    /// <param name="cxt">The display context containing relevant rendering information.</param>
    static void LayoutTagReferenceNode(TagReferenceNode node, ExpressionDisplayContext cxt)
    {
        node.TextSize = cxt.Graphics.MeasureString(node.Token.Text, cxt.Control.Font);
        // Width is text plus swatch plus spacing, plus 3 padding; text 50.2, swatch 12 and spacing
        // 4 give 50 + 12 + 4 + 3 = 69.
        int width = (int)node.TextSize.Width + cxt.ColorSize.Width + cxt.ColorSpacing;
        int height = cxt.LineHeight;
        width += 3;
        node.Bounds = new Rectangle(cxt.X, cxt.Y, width, height);
        cxt.AcceptNode(node);
    }
}
