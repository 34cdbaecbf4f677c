/*
 * Scores how well a player fits each general position by weighting the player's attribute values
 * with per-position scout weights, then picks the best fit. getBestRating and
 * getGeneralPositionRating set a position on a PlayerRating and pass it to calculateRating.
 * calculateRating uses reflection to pair each player attribute property with a same-named weight
 * property on a ScoutAttributes built for that position. Positive weights build a main score and
 * negative weights build a penalty score; each is normalised against the weight set's maxima and
 * blended into ActualRating, and PotentialRating adds a share of the PA minus CA gap.
 * getBestRating tries all twelve positions and merges the results through compareRatings, which
 * picks the actual and potential winners separately.
 */
using System;
using ZalsaTia;
using ZalsaTia.GameObjects;
using ZalsaTia.Expressions;
using System.Reflection;

namespace FMRTE.GameClasses {
    [Serializable]
    class Scout {
        public Scout() {
        }

        /// <summary>
        /// Takes the position only from pRating.ActualBestPos. It writes ActualRating and
        /// PotentialRating into the same instance it was given and returns that instance, so the
        /// caller's object is changed as well. A player property counts only when ScoutAttributes
        /// has a property with exactly the same name; any other property is skipped.
        /// </summary>
        private PlayerRating calculateRating(Player p, PlayerRating pRating) {
            ScoutAttributes scoutAttribute = new ScoutAttributes(pRating.ActualBestPos);
            // count_exp sums a*b over weights of zero or more. count_neg_exp sums -a*b over
            // negative weights, which comes out positive: a value of 12 with weight -3 adds 36.
            double count_neg_exp = 0;
            double count_exp = 0;
            if (p != null) {
                Type t0 = null;
                // t1 stays the ScoutAttributes type for the goalkeeper, hidden, mental, physical
                // and technical groups, and is switched to the nested personality type only for
                // the final loop.
                Type t1 = scoutAttribute.GetType();

                // Goalkeeper attributes start 
                t0 = p.GoalKeeperAttributes.GetType();
                foreach (PropertyInfo pi0 in t0.GetProperties()) {
                    // Pairing is purely by property name, so renaming a property on either side
                    // silently drops that attribute from the score.
                    PropertyInfo pPi = t1.GetProperty(pi0.Name);
                    if (pPi != null) {
                       sbyte a = ((sbyte)pi0.GetValue(p.GoalKeeperAttributes, null)); 
                       // With the multiplier setting at 5, the raw value is scaled before
                       // weighting, so 14 becomes 70. The product with the short weight is
                       // computed in int.
                       if(AppPaths.Settings.AttributesMultiplier == 5)  a *= 5; 
                       // Unboxing needs the exact type, so these casts throw InvalidCastException
                       // unless the player property is sbyte and the weight property is short.
                       short b = ((short)pPi.GetValue(scoutAttribute, null));
                       // A weight of zero takes this branch and adds nothing.
                       if (b >= 0) {
                           count_exp += a * b;
                       } else {
                           count_neg_exp += -a * Convert.ToDouble(b);
                       }
                    }
                }
                // Goalkeeper attributes end
                // Hidden attributes start
                t0 = p.HiddenAttributes.GetType();
                // Uses the same name pairing and optional scaling as the goalkeeper loop, with
                // weights still read from the top-level ScoutAttributes properties.
                foreach (PropertyInfo pi0 in t0.GetProperties()) {
                    PropertyInfo pPi = t1.GetProperty(pi0.Name);                   
                    if (pPi != null) {
                        sbyte a = ((sbyte)pi0.GetValue(p.HiddenAttributes, null));
                        if (AppPaths.Settings.AttributesMultiplier == 5)  a *= 5;
                        short b = ((short)pPi.GetValue(scoutAttribute, null));
                        if (b >= 0) {
                            count_exp += a * b;
                        } else {
                            count_neg_exp += -a * Convert.ToDouble(b);
                        }
                    }
                }
                // Hidden attributes end   
                // Mental attributes start
                t0 = p.MentalAttributes.GetType();
                // Same accumulation for mental attributes; each group adds into the shared totals
                // rather than being scored on its own.
                foreach (PropertyInfo pi0 in t0.GetProperties()) {
                    PropertyInfo pPi = t1.GetProperty(pi0.Name);
                    if (pPi != null) {
                        sbyte a = ((sbyte)pi0.GetValue(p.MentalAttributes, null));
                        if (AppPaths.Settings.AttributesMultiplier == 5)  a *= 5;
                        short b = ((short)pPi.GetValue(scoutAttribute, null));
                        if (b >= 0) {
                            count_exp += a * b;
                        } else {
                            count_neg_exp += -a * Convert.ToDouble(b);
                        }
                    }
                }
                // Mental attributes end
                // Physical attributes start
                t0 = p.PhysicalAttributes.GetType();
                // Same accumulation for physical attributes.
                foreach (PropertyInfo pi0 in t0.GetProperties()) {
                    PropertyInfo pPi = t1.GetProperty(pi0.Name);
                    if (pPi != null) {
                        sbyte a = ((sbyte)pi0.GetValue(p.PhysicalAttributes, null));
                        if (AppPaths.Settings.AttributesMultiplier == 5) a *= 5;
                        short b = ((short)pPi.GetValue(scoutAttribute, null));
                        if (b >= 0) {
                            count_exp += a * b;
                        } else {
                            count_neg_exp += -a * Convert.ToDouble(b);
                        }
                    }
                }
                // Physical attributes end
                // Technical attributes start
                t0 = p.TechnicalAttributes.GetType();
                // Same accumulation for technical attributes.
                foreach (PropertyInfo pi0 in t0.GetProperties()) {
                    PropertyInfo pPi = t1.GetProperty(pi0.Name);
                    if (pPi != null) {
                        sbyte a = ((sbyte)pi0.GetValue(p.TechnicalAttributes, null));
                        if (AppPaths.Settings.AttributesMultiplier == 5) a *= 5;
                        short b = ((short)pPi.GetValue(scoutAttribute, null));
                        if (b >= 0) {
                            count_exp += a * b;
                        } else {
                            count_neg_exp += -a * Convert.ToDouble(b);
                        }
                    }
                }
                // Technical attributes end 

                // Player Personality Attributes start 
                t0 = p.PersonalityAttributes.GetType();
                // Personality weights live on the nested Personality object, so both the type
                // searched and the instance read from change. t1 is not restored afterwards, so
                // this loop has to stay last.
                t1 = scoutAttribute.Personality.GetType();
                foreach (PropertyInfo pi0 in t0.GetProperties()) {
                    PropertyInfo pPi = t1.GetProperty(pi0.Name);
                    if (pPi != null) {
                        // Personality attributes are always multiplied by 5, regardless of the AttributesMultiplier setting
                        sbyte a = ((sbyte)pi0.GetValue(p.PersonalityAttributes, null)); 
                        short b = ((short)pPi.GetValue(scoutAttribute.Personality, null));
                        // Applied after both values are read. A personality value of 8 becomes 40
                        // before weighting.
                        a *= 5; 
                        if (b >= 0) {
                            count_exp += a * b;
                        } else {
                            count_neg_exp += -a * Convert.ToDouble(b);
                        }
                    }
                }
                // Player Personality Attributes end
            }

            // Расчет актуального рейтинга
            double t_exp = 0;
            double t_neg_exp = 0;
           
            // Normalises the positive sum to a percentage of the position's maximum: count_exp
            // 1500 against MaxValue 2000 gives t_exp 75. A MaxValue of zero or less leaves t_exp
            // at 0.
            if (count_exp >= 0 && scoutAttribute.MaxValue > 0) {
                t_exp = (count_exp / scoutAttribute.MaxValue) * 100;
            } else {
                t_exp = 0;
            }
            // A lower penalty gives a higher score, plus a fixed 5: count_neg_exp 200 against
            // MaxNegValue 400 gives 100 - 50 + 5 = 55. A player with no penalty at all
            // (count_neg_exp 0) gets 0 from this term.
            if (count_neg_exp > 0 && scoutAttribute.MaxNegValue > 0) {
                t_neg_exp = 100 - (count_neg_exp / scoutAttribute.MaxNegValue) * 100 + 5;
            } else {
                t_neg_exp = 0;
            }

            // Weights the two parts roughly 11 to 1. With t_exp 75 and t_neg_exp 55, the result is
            // 68.745 + 4.583, about 73.33.
            pRating.ActualRating = t_exp * 0.9166 + t_neg_exp * 0.08333;
            // Built from the unclamped actual rating. With PA 160 and CA 120, it adds 8, so 73.33
            // becomes about 81.33; a PA below CA lowers it.
            pRating.PotentialRating = pRating.ActualRating + ((p.PA - p.CA) * 0.2);
            // Caps both ratings just under 100. There is no lower bound, so either rating can fall
            // below zero.
            if (pRating.PotentialRating >= 100) {
                pRating.PotentialRating = 99.99;
            }
            if (pRating.ActualRating >= 100) {
                pRating.ActualRating = 99.99;
            }
            return pRating;
        }

        /// <summary>
        /// Scores the player at twelve positions in a fixed order and returns the highest actual
        /// and highest potential ratings found, each with its own position, so the two positions
        /// can differ.
        /// </summary>
        public PlayerRating getBestRating(Player p) {
            PlayerRating bestRating = new PlayerRating();
            // One instance is reused for every position. compareRatings copies the values into a
            // fresh instance, so changing pRating for the next position does not alter bestRating.
            PlayerRating pRating = new PlayerRating();

            pRating.ActualBestPos = EnumPlayerGeneralPositions.GK;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.GK;
            pRating = calculateRating(p, pRating);
            // compareRatings uses a strict greater-than, so on a tie the later position in this
            // sequence replaces the earlier one.
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.SW;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.SW;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.CB;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.CB;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.FB;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.FB;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.WB;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.WB;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.DM;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.DM;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.M;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.M;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.AM;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.AM;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.WG;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.WG;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.FS;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.FS;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.TS;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.TS;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            pRating.ActualBestPos = EnumPlayerGeneralPositions.WM;
            pRating.PotentialBestPos = EnumPlayerGeneralPositions.WM;
            pRating = calculateRating(p, pRating);
            bestRating = compareRatings(bestRating, pRating);

            return bestRating;
        }

        /// <summary>
        /// Scores a single requested position. Each case only copies pos into both position fields
        /// before the shared calculateRating call.
        /// </summary>
        public PlayerRating getGeneralPositionRating(Player p, ZalsaTia.GameObjects.EnumPlayerGeneralPositions pos) {
            PlayerRating pRating = new PlayerRating();
            switch(pos) {
                case EnumPlayerGeneralPositions.GK:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.GK;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.GK;
                break;
                case EnumPlayerGeneralPositions.SW:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.SW;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.SW;
                break;
                case EnumPlayerGeneralPositions.CB:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.CB;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.CB;
                break;
                case EnumPlayerGeneralPositions.FB:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.FB;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.FB;
                break;
                case EnumPlayerGeneralPositions.WB:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.WB;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.WB;
                break;
                case EnumPlayerGeneralPositions.DM:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.DM;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.DM;
                break;
                case EnumPlayerGeneralPositions.M:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.M;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.M;
                break;
                case EnumPlayerGeneralPositions.AM:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.AM;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.AM;
                break;
                case EnumPlayerGeneralPositions.WG:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.WG;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.WG;
                break;
                case EnumPlayerGeneralPositions.FS:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.FS;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.FS;
                break;
                case EnumPlayerGeneralPositions.TS:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.TS;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.TS;
                break;
                case EnumPlayerGeneralPositions.WM:
                pRating.ActualBestPos = EnumPlayerGeneralPositions.WM;
                pRating.PotentialBestPos = EnumPlayerGeneralPositions.WM;
                break;
                default:
                // These zeros do not survive: calculateRating still runs below, overwriting both
                // ratings and scoring whatever ActualBestPos the new instance already holds.
                pRating.PotentialRating = 0;
                pRating.ActualRating = 0;
                break;
            }
            pRating = calculateRating(p, pRating);
            return pRating;
        }

        /// <summary>
        /// Compares actual and potential ratings independently and returns a new instance, so the
        /// result can combine r1's actual position with r2's potential position. Ties go to r2.
        /// </summary>
        private PlayerRating compareRatings(PlayerRating r1, PlayerRating r2) {
            PlayerRating pRating = new PlayerRating();
            if (r1.ActualRating > r2.ActualRating) {
                pRating.ActualRating = r1.ActualRating;
                pRating.ActualBestPos = r1.ActualBestPos;
            } else {
                pRating.ActualRating = r2.ActualRating;
                pRating.ActualBestPos = r2.ActualBestPos;
            }

            if (r1.PotentialRating > r2.PotentialRating) {
                pRating.PotentialRating = r1.PotentialRating;
                pRating.PotentialBestPos = r1.PotentialBestPos;
            } else {
                pRating.PotentialRating = r2.PotentialRating;
                pRating.PotentialBestPos = r2.PotentialBestPos;
            }
            return pRating;
        }
    }
}
