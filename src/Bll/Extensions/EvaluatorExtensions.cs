/*
 * Fills an evaluator from its XML definition node: display attributes and texts, a list of
 * options, and a list of sub-evaluators. Each method scans the node's direct children on its own
 * and skips names it does not handle. The methods write different parts of the evaluator. Values
 * are copied as raw strings without conversion, except for an option's editable flag.
 */
using System.Xml;

namespace RalneVex.Bll.Extensions
{
    internal static class EvaluatorExtensions
    {
        public static void HandleDisplay(this Evaluator evaluator, XmlNode evaluatorNode)
        {
            // A missing attribute, or a node with no attribute collection, leaves the property
            // null instead of throwing.
            evaluator.Group = evaluatorNode.Attributes?["group"]?.Value;
            evaluator.Order = evaluatorNode.Attributes?["order"]?.Value;
            evaluator.Category = evaluatorNode.Attributes?["category"]?.Value;
            evaluator.PeriodType = evaluatorNode.Attributes?["periodtype"]?.Value;
            evaluator.StartDate = evaluatorNode.Attributes?["startdate"]?.Value;
            evaluator.EndDate = evaluatorNode.Attributes?["enddate"]?.Value;
            evaluator.MaxPlanningLines = evaluatorNode.Attributes?["maxplanninglines"]?.Value;
            evaluator.SubscriptionType = evaluatorNode.Attributes?["subscriptiontype"]?.Value;
            // Only direct children named "title" and "description" are read, and if one appears
            // twice, the later text wins.
            foreach (XmlNode evaluatorChild in evaluatorNode.ChildNodes)
            {
                if (evaluatorChild.Name == "title")
                {
                    evaluator.Title = evaluatorChild.InnerText;
                }
                else if (evaluatorChild.Name == "description")
                {
                    evaluator.Description = evaluatorChild.InnerText;
                }
            }
        }

        /// <summary>
        /// Each direct "option" child becomes one EvaluatorOption, added in document order. Nothing
        /// here checks for repeated codes.
        /// </summary>
        public static void HandleOptions(this Evaluator evaluator, XmlNode evaluatorNode)
        {
            foreach (XmlNode optionNode in evaluatorNode.ChildNodes)
            {
                if (optionNode.Name != "option")
                {
                    continue;
                }

                // Editable is true only for the exact lowercase text "true"; "True", "1" or a
                // missing attribute all give false.
                var evaluatorOption = new EvaluatorOption
                {
                    Order = optionNode.Attributes?["order"]?.Value,
                    Code = optionNode.Attributes?["code"]?.Value,
                    Editable = optionNode.Attributes?["editable"]?.Value == "true"
                };
                foreach (XmlNode optionChild in optionNode.ChildNodes)
                {
                    // Unknown child elements are ignored, and a repeated element overwrites the
                    // earlier value.
                    switch (optionChild.Name)
                    {
                        case "title":
                        {
                            evaluatorOption.Title = optionChild.InnerText;
                            break;
                        }
                        case "type":
                        {
                            evaluatorOption.Type = optionChild.InnerText;
                            break;
                        }
                        case "value":
                        {
                            evaluatorOption.Value = optionChild.InnerText;
                            break;
                        }
                        case "defaultvalue":
                        {
                            evaluatorOption.DefaultValue = optionChild.InnerText;
                            break;
                        }
                        case "minvalue":
                        {
                            evaluatorOption.Minvalue = optionChild.InnerText;
                            break;
                        }
                        case "maxvalue":
                        {
                            evaluatorOption.Maxvalue = optionChild.InnerText;
                            break;
                        }
                    }
                }

                evaluator.AddEvaluatorOption(evaluatorOption);
            }
        }

        /// <summary>
        /// Sub-evaluators are read from attributes alone, so any child content is ignored. Order
        /// and Level stay strings and are null when absent.
        /// </summary>
        public static void HandleSubEvaluators(this Evaluator evaluator, XmlNode evaluatorNode)
        {
            foreach (XmlNode subEvaluatorNode in evaluatorNode.ChildNodes)
            {
                if (subEvaluatorNode.Name != "subevaluator")
                {
                    continue;
                }

                var subEvaluator = new SubEvaluator
                {
                    Order = subEvaluatorNode.Attributes?["order"]?.Value,
                    Code = subEvaluatorNode.Attributes?["code"]?.Value,
                    Description = subEvaluatorNode.Attributes?["description"]?.Value,
                    Level = subEvaluatorNode.Attributes?["level"]?.Value
                };
                // One sub-evaluator is added per "subevaluator" child, in document order.
                evaluator.AddSubEvaluator(subEvaluator);
            }
        }
    }
}
