/*
 * Searches a tree of documentation nodes for a document brief that matches either a file path or a
 * Guid id, and returns it as an F# option. The public finders walk a node list in order and pass
 * each node to a private per-node search. For a leaf doc, that search checks the doc directly. For
 * a category, it checks the index, then the files, then recurses into the child nodes through the
 * public finder. The first depth-first match wins, and a miss returns null, which F# reads as
 * None.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Docs
{
    public static class Utils
    {
        public static bool isDocContainsPath(string path, DocBrief doc)
        {
            // Only the values of the files entries are compared, using ordinal, case-sensitive
            // equality, so a doc with no files never matches.
            return doc.files.Any(entry => string.Equals(entry.Value, path));
        }

        public static FSharpOption<DocBrief> findDocByPath(string path, FSharpList<DocTreeNode> docs)
        {
            foreach (var node in docs)
            {
                var found = findInNodeByPath(path, node);
                // A null FSharpOption is None, so any non-null result is a hit and stops the scan.
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static FSharpOption<DocBrief> findDocById(Guid id, FSharpList<DocTreeNode> docs)
        {
            foreach (var node in docs)
            {
                var found = findInNodeById(id, node);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static FSharpOption<DocBrief> findInNodeByPath(string path, DocTreeNode node)
        {
            // A node that is not a Category is cast to Doc, and the cast throws if the node is
            // neither.
            if (!(node is DocTreeNode.Category category))
            {
                var docNode = (DocTreeNode.Doc)node;
                if (isDocContainsPath(path, docNode._doc))
                {
                    return FSharpOption<DocBrief>.Some(docNode._doc);
                }
                return null;
            }

            // The index is checked before the files and the child nodes, so a path that appears in
            // both the index and a child resolves to the index.
            var index = category._index;
            if (isDocContainsPath(path, index))
            {
                return FSharpOption<DocBrief>.Some(index);
            }

            foreach (var file in category._files)
            {
                if (isDocContainsPath(path, file))
                {
                    return FSharpOption<DocBrief>.Some(file);
                }
            }

            // An empty child list returns null through the public finder.
            return findDocByPath(path, category._childNodes);
        }

        private static FSharpOption<DocBrief> findInNodeById(Guid id, DocTreeNode node)
        {
            if (!(node is DocTreeNode.Category category))
            {
                var docNode = (DocTreeNode.Doc)node;
                if (hasId(docNode._doc, id))
                {
                    return FSharpOption<DocBrief>.Some(docNode._doc);
                }
                return null;
            }

            var index = category._index;
            if (hasId(index, id))
            {
                return FSharpOption<DocBrief>.Some(index);
            }

            foreach (var file in category._files)
            {
                if (hasId(file, id))
                {
                    return FSharpOption<DocBrief>.Some(file);
                }
            }

            return findDocById(id, category._childNodes);
        }

        private static bool hasId(DocBrief doc, Guid id)
        {
            // A null id option means the doc has no id, so it never matches.
            return doc.id != null && doc.id.Value.Equals(id);
        }
    }
}
