/*
 * Parses condition expressions into a tree of nodes and checks that tree against an element's
 * tags. Token.Tokenize turns the text into tokens, each carrying its character position. The
 * nested Parser reads those tokens by recursive descent, where or binds loosest, then and, then
 * not and parentheses. Each node kind implements Evaluate and CollectTags over its operands. Each
 * syntax mistake the parser reports becomes a LogEntryException whose entry points at the
 * offending characters, so token positions must stay relative to the whole expression.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsKit
{
    public enum TokenType
    {
        Tag,
        And,
        Or,
        Not,
        /// <summary>
        /// Only OpenGroup becomes a node's token, as the token of a group node; the parser consumes
        /// CloseGroup without keeping it.
        /// </summary>
        OpenGroup,
        CloseGroup
    }

    /// <summary>
    /// One word of a condition expression: a tag ("Default.Online", quoted or bare), an operator
    /// (and, or, not; ',' and ';' read as or) or a parenthesis, with its place in the text.
    /// </summary>
    public class Token
    {
        public Token(TokenType type, string text, int index, int length)
        {
            Type = type;
            Text = text;
            Index = index;
            Length = length;
        }

        public TokenType Type { get; }

        /// <summary>
        /// The tag name without its quotes, or the operator as written.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Index already includes the offset given to Tokenize, and a quoted tag's Length spans
        /// both quotes, so Index and Length mark exactly the written characters.
        /// </summary>
        public int Index { get; }

        public int Length { get; }

        /// <summary>
        /// The tag as an expression writes it: in quotes, inner quotes and backslashes escaped.
        /// </summary>
        public static string Escape(string tag)
        {
            // Backslashes are escaped first so the backslashes added in front of quotes are not
            // doubled again; the quoted branch of Tokenize undoes both, and a null tag becomes an
            // empty pair of quotes.
            return "\"" + (tag ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Splits the text into tokens; offset is where the text starts in the whole expression.
        /// </summary>
        public static List<Token> Tokenize(string text, int offset)
        {
            var tokens = new List<Token>();
            // i counts within text only; every token adds offset so its position refers to the
            // whole expression.
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '(' || c == ')')
                {
                    tokens.Add(new Token(c == '(' ? TokenType.OpenGroup : TokenType.CloseGroup, c.ToString(), offset + i, 1));
                    i++;
                }
                else if (c == ',' || c == ';')
                {
                    // Comma and semicolon become ordinary Or tokens whose text is "or", so an
                    // error about them says 'or' while Length stays 1.
                    tokens.Add(new Token(TokenType.Or, "or", offset + i, 1));
                    i++;
                }
                else if (c == '"')
                {
                    var tag = new StringBuilder();
                    int start = i++;
                    while (i < text.Length && text[i] != '"')
                    {
                        // A backslash takes the next character literally, which is how an escaped
                        // quote or backslash gets into the tag; a backslash as the last character
                        // is kept and leaves the quote unclosed.
                        if (text[i] == '\\' && i + 1 < text.Length)
                            i++;
                        tag.Append(text[i++]);
                    }
                    // Reaching the end without a closing quote reports the span from the opening
                    // quote to the end of the text.
                    if (i >= text.Length)
                        throw Error(ConditionStrings.Get(1, "The quote is not closed"), offset + start, text.Length - start);
                    i++;
                    tokens.Add(new Token(TokenType.Tag, tag.ToString(), offset + start, i - start));
                }
                else
                {
                    int start = i;
                    // A bare word runs until whitespace, a parenthesis, a separator or a quote, so
                    // "A.x,B.y" gives two tags with an or between them.
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && "(),;\"".IndexOf(text[i]) < 0)
                        i++;
                    string word = text.Substring(start, i - start);
                    TokenType type = TokenType.Tag;
                    // Operator words match without case, so AND and Not are operators too; any
                    // other word, dots included, is a tag taken as written.
                    if (word.Equals("and", StringComparison.OrdinalIgnoreCase))
                        type = TokenType.And;
                    else if (word.Equals("or", StringComparison.OrdinalIgnoreCase))
                        type = TokenType.Or;
                    else if (word.Equals("not", StringComparison.OrdinalIgnoreCase))
                        type = TokenType.Not;
                    tokens.Add(new Token(type, word, offset + start, word.Length));
                }
            }
            return tokens;
        }

        internal static LogEntryException Error(string message, int index, int length)
        {
            // A zero length marks a place between characters, as ParseUnary uses for a missing
            // final operand.
            return new LogEntryException(new LogEntry { Message = message, Subsystem = "Conditions", CharIndex = index, CharLength = length });
        }
    }

    /// <summary>
    /// A node of a parsed condition expression. Bounds and TextSize are where the expression
    /// editor draws it.
    /// </summary>
    public abstract class Node
    {
        protected Node(Token token)
        {
            Token = token;
        }

        public Token Token { get; }

        public Rectangle Bounds { get; set; }

        public SizeF TextSize { get; set; }

        /// <summary>
        /// True when the tags of an element (a set, compared without case) satisfy this node.
        /// </summary>
        public abstract bool Evaluate(ICollection<string> tags);

        /// <summary>
        /// The tag names this node refers to, in order.
        /// </summary>
        public abstract void CollectTags(List<string> tags);

        /// <summary>
        /// LeftMost and RightMost find the nodes whose tokens come first and last in the text; a
        /// leaf answers itself, and operators defer to their operands.
        /// </summary>
        public virtual Node LeftMost()
        {
            return this;
        }

        public virtual Node RightMost()
        {
            return this;
        }

        /// <summary>
        /// Parses an expression such as "A.x or (B.y and not C.z)"; null for an empty one. A
        /// mistake throws a LogEntryException whose entry gives its place (CharIndex, CharLength).
        /// </summary>
        public static Node Parse(string expression)
        {
            return Parse(expression, 0);
        }

        public static Node Parse(string expression, int offset)
        {
            // Blank text gives null rather than a node, so callers must treat null as no
            // condition; past this check there is at least one token, which the end-of-text error
            // in ParseUnary relies on.
            if (string.IsNullOrWhiteSpace(expression))
                return null;
            // offset shifts every reported position, for an expression that is part of a longer
            // text.
            var parser = new Parser(Token.Tokenize(expression, offset));
            Node node = parser.ParseOr();
            // ParseOr stops at the first token it cannot continue with; anything left over, as in
            // "A B" or "A)", is reported as unexpected.
            if (parser.Current != null)
                throw Token.Error(string.Format(ConditionStrings.Get(2, "Unexpected '{0}'"), parser.Current.Text), parser.Current.Index, parser.Current.Length);
            return node;
        }

        private class Parser
        {
            private readonly List<Token> _tokens;
            /// <summary>
            /// Index of the next unread token; Current turns null once every token is read.
            /// </summary>
            private int _position;

            public Parser(List<Token> tokens)
            {
                _tokens = tokens;
            }

            public Token Current => _position < _tokens.Count ? _tokens[_position] : null;

            /// <summary>
            /// The loop folds to the left, so "A or B or C" becomes Or(Or(A, B), C); operands come
            /// from ParseAnd, so "A or B and C" becomes Or(A, And(B, C)).
            /// </summary>
            public Node ParseOr()
            {
                Node node = ParseAnd();
                while (Current != null && Current.Type == TokenType.Or)
                {
                    Token op = _tokens[_position++];
                    node = new BinaryOperatorNode(op, node, ParseAnd());
                }
                return node;
            }

            private Node ParseAnd()
            {
                Node node = ParseUnary();
                while (Current != null && Current.Type == TokenType.And)
                {
                    Token op = _tokens[_position++];
                    node = new BinaryOperatorNode(op, node, ParseUnary());
                }
                return node;
            }

            private Node ParseUnary()
            {
                Token token = Current;
                if (token == null)
                {
                    // Running out of operands, as in "A and", reports a zero-length place just
                    // after the last token.
                    Token last = _tokens[_tokens.Count - 1];
                    throw Token.Error(ConditionStrings.Get(3, "A condition tag is missing at the end"), last.Index + last.Length, 0);
                }
                // The token is consumed before the switch, so the recursive calls below read what
                // follows it.
                _position++;
                switch (token.Type)
                {
                    case TokenType.Tag:
                        return new TagReferenceNode(token);
                    case TokenType.Not:
                        // not takes a single unary operand, so "not A and B" is And(Not(A), B),
                        // while "not not A" nests.
                        return new NotUnaryOperatorNode(token, ParseUnary());
                    case TokenType.OpenGroup:
                        // A group restarts at the or level, which lets parentheses override
                        // precedence; a missing close is reported at the opening parenthesis.
                        Node inner = ParseOr();
                        if (Current == null || Current.Type != TokenType.CloseGroup)
                            throw Token.Error(ConditionStrings.Get(4, "The parenthesis is not closed"), token.Index, 1);
                        _position++;
                        return new GroupUnaryOperatorNode(token, inner);
                    // An or, an and or a close parenthesis where an operand belongs, as in "or A"
                    // or "()", is reported at that token.
                    default:
                        throw Token.Error(string.Format(ConditionStrings.Get(2, "Unexpected '{0}'"), token.Text), token.Index, token.Length);
                }
            }
        }
    }

    public class TagReferenceNode : Node
    {
        public TagReferenceNode(Token token) : base(token)
        {
        }

        public override bool Evaluate(ICollection<string> tags)
        {
            // Case handling follows the comparer of the collection passed in; this node compares
            // nothing itself.
            return tags.Contains(Token.Text);
        }

        public override void CollectTags(List<string> tags)
        {
            // Duplicates are kept, one entry per reference, in left-to-right order.
            tags.Add(Token.Text);
        }
    }

    /// <summary>
    /// "and" or "or" between two operands.
    /// </summary>
    public class BinaryOperatorNode : Node
    {
        public BinaryOperatorNode(Token token, Node operand1, Node operand2) : base(token)
        {
            Operand1 = operand1;
            Operand2 = operand2;
        }

        public Node Operand1 { get; }

        public Node Operand2 { get; }

        /// <summary>
        /// Any other token type, including an Or made from ',' or ';', makes this an or node.
        /// </summary>
        public bool IsAnd => Token.Type == TokenType.And;

        public override bool Evaluate(ICollection<string> tags)
        {
            // && and || short-circuit, so the right operand is not evaluated once the left one
            // decides.
            return IsAnd ? Operand1.Evaluate(tags) && Operand2.Evaluate(tags) : Operand1.Evaluate(tags) || Operand2.Evaluate(tags);
        }

        public override void CollectTags(List<string> tags)
        {
            Operand1.CollectTags(tags);
            Operand2.CollectTags(tags);
        }

        public override Node LeftMost()
        {
            return Operand1.LeftMost();
        }

        public override Node RightMost()
        {
            return Operand2.RightMost();
        }
    }

    /// <summary>
    /// Shared base of not and parentheses: tags and the right end come from the operand, while
    /// LeftMost stays the node itself, whose token precedes the operand.
    /// </summary>
    public abstract class UnaryOperatorNode : Node
    {
        protected UnaryOperatorNode(Token token, Node operand) : base(token)
        {
            Operand = operand;
        }

        public Node Operand { get; }

        public override void CollectTags(List<string> tags)
        {
            Operand.CollectTags(tags);
        }

        public override Node RightMost()
        {
            return Operand.RightMost();
        }
    }

    public class NotUnaryOperatorNode : UnaryOperatorNode
    {
        public NotUnaryOperatorNode(Token token, Node operand) : base(token, operand)
        {
        }

        public override bool Evaluate(ICollection<string> tags)
        {
            return !Operand.Evaluate(tags);
        }
    }

    /// <summary>
    /// A parenthesized operand.
    /// </summary>
    public class GroupUnaryOperatorNode : UnaryOperatorNode
    {
        public GroupUnaryOperatorNode(Token token, Node operand) : base(token, operand)
        {
        }

        /// <summary>
        /// Parentheses only shape the tree, so a group evaluates exactly as its operand.
        /// </summary>
        public override bool Evaluate(ICollection<string> tags)
        {
            return Operand.Evaluate(tags);
        }

        /// <summary>
        /// No node stands for the closing parenthesis, and the opening one defers here too, so both
        /// ends of a group resolve to its inner nodes.
        /// </summary>
        public override Node LeftMost()
        {
            return Operand.LeftMost();
        }
    }
}
