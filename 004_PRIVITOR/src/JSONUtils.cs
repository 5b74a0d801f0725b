/*
 * Deep-merges JSON objects: the right token's properties overlay the left, nested objects merge
 * recursively, and any other left value is replaced by the right's. Merge works on a clone and
 * calls MergeInto; MergeAll folds a list through Merge.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace BriviNor.Utils
{
    public static class JSONUtils
    {
        public static void MergeInto(this JContainer left, JToken right)
        {
            foreach (var rightChild in right.Children<JProperty>())
            {
                var rightChildProp = rightChild;
                var leftChild = left.SelectToken(rightChildProp.Name);
                if (leftChild == null)
                {
                    left.Add(rightChild);
                }
                else
                {
                    var leftChildObj = leftChild as JObject;
                    // Arrays and primitives on the left are overwritten whole, not combined; e.g.
                    // {a:{x:1,y:2}} merged with {a:{y:3},b:4} gives {a:{x:1,y:3},b:4}.
                    if (leftChildObj == null)
                    {
                        // replace the existing value
                        ((JProperty)leftChild.Parent).Value = rightChildProp.Value;
                        continue;
                    }

                    // Recursively merge
                    MergeInto(leftChildObj, rightChildProp.Value);
                }
            }
        }

        public static JToken Merge(this JToken left, JToken right)
        {
            // A non-object left is discarded, so the result is a copy of right.
            if (left.Type != JTokenType.Object)
                return right.DeepClone();

            // Cloning leaves the caller's left token unchanged.
            var result = (JContainer)left.DeepClone();

            MergeInto(result, right);

            return result;
        }

        /// <summary>
        /// Merges all the json tokens given and returns a single one
        /// </summary>
        /// <param name="tokens"></param>
        /// <returns></returns>
        public static JToken MergeAll(List<JToken> tokens)
        {
            if (tokens == null || tokens.Count <= 0)
                return null;

            // A single token comes back as the same instance, not a clone; with several, later
            // tokens win conflicts.
            if (tokens.Count == 1)
                return tokens[0];

            JToken final = tokens[0];
            for (int i = 1; i < tokens.Count; i++)
            {
                final = Merge(final, tokens[i]);
            }

            return final;
        } 
    }
}
