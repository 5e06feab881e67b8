/*
 * Draws a temperature-settings graph into MainGrid, using named numeric settings read from
 * mGraphParameter. A left axis gets five tick marks labelled with values spread evenly from the
 * highest to the lowest setting. Five coloured lines are drawn across x 100–1000, each placed by
 * mapping a temperature linearly onto the grid's vertical range. The lines, axis labels and
 * tooltip labels are held in fields (firstLine–fifthLine, tbm1–tbm5, tb1–tb5), so each call
 * overwrites their properties. The class can also raise PropertyChanged for bound views.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParametersDisplay.xaml
    /// </summary>
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        public void DrawNewLines()
        {
            // When no parameters are loaded, nothing is drawn and existing grid children are left
            // as they are.
            if (mGraphParameter != null)
            {
                double firstValue = Convert.ToDouble(mGraphParameter["Lowest Temperature Limit"]);
                double secondValue = Convert.ToDouble(mGraphParameter["Highest Temperature Limit"]);
                // The third and fourth values are offsets from the limits: a low limit of 2 with a
                // differential of 3 gives 5.
                double thirdValue = Convert.ToDouble(mGraphParameter["Lowest Temperature Limit"]) + Convert.ToDouble(mGraphParameter["Lowest Temperature Differential"]);
                double fourthValue = Convert.ToDouble(mGraphParameter["Highest Temperature Limit"]) + Convert.ToDouble(mGraphParameter["Highest Temperature Differential"]);
                double fifthValue = Convert.ToDouble(mGraphParameter["Low temp Alarm limit"]);
                double sixthValue = Convert.ToDouble(mGraphParameter["High temp Alarm limit"]);
                double seventhValue = Convert.ToDouble(mGraphParameter["Defrost Terminate Temp"]);

                // innerlimits copies this list before lmits is appended, so it holds only the high
                // limit, high limit plus differential, and the three alarm/defrost values.
                List<double> limits = new List<double>() { secondValue, fourthValue, fifthValue, sixthValue, seventhValue };
                List<double> lmits = new List<double>() { firstValue, thirdValue, fifthValue, sixthValue, seventhValue };
                List<double> innerlimits = new List<double>();
                innerlimits.AddRange(limits);
                // limits now has ten entries and contains every value; the alarm and defrost
                // values appear twice, which does not change Min or Max.
                limits.AddRange(lmits);

                double max = limits.Max();
                double min = limits.Min();

                // These are taken from the same combined list, so innerMin equals min and innerMax
                // equals max.
                double innerMin = limits.Min();
                double innerMax = limits.Max();

                double avgMax = (innerMin + innerMax) / 2;

                int innerMinValue = (int)innerMin;
                int innerMaxValue = (int)innerMax;

                // The (int) cast applies to the sum, and the division by 2 is then integer
                // division, so both steps truncate toward zero. For example, a sum of 13.7 becomes
                // 13 and then 6. With min 2 and max 10, the five axis labels read 10, 8, 6, 4, 2.
                int innerMaxAvg = ((int)(innerMin + innerMax) / 2);


                int avMaxAvg = (int)(innerMax + avgMax) / 2;
                int innerMaxAvgCal = (int)(innerMin + avgMax) / 2;
                // The axis ticks run from x 90 to 100 at y 25, 123, 221, 319 and 420, about 98
                // apart. Each tick has a size-28 label at x 32 just above or on it.
                Line firstMark = new Line();
                firstMark.Stroke = Brushes.Black;
                firstMark.X1 = 90;
                firstMark.Y1 = 25;
                firstMark.X2 = 100;
                firstMark.Y2 = 25;
                MainGrid.Children.Add(firstMark);

                // The top label shows the truncated overall maximum, and the bottom label (tbm5)
                // shows the truncated minimum.
                tbm1 = new TextBlock();
                tbm1.Text = innerMaxValue.ToString();
                tbm1.FontWeight = FontWeights.Bold;
                tbm1.Margin = new Thickness(32, 20, 0, 0);
                tbm1.FontSize = 28;
                MainGrid.Children.Add(tbm1);


                Line secondMark = new Line();
                secondMark.Stroke = Brushes.Black;
                secondMark.X1 = 90;
                secondMark.Y1 = 123;
                secondMark.X2 = 100;
                secondMark.Y2 = 123;

                MainGrid.Children.Add(secondMark);
                tbm2 = new TextBlock();
                tbm2.Text = avMaxAvg.ToString();
                tbm2.FontWeight = FontWeights.Bold;
                tbm2.FontSize = 28;
                tbm2.Margin = new Thickness(32, 122, 0, 0);
                MainGrid.Children.Add(tbm2);


                Line thirdMark = new Line();
                thirdMark.Stroke = Brushes.Black;
                thirdMark.X1 = 90;
                thirdMark.Y1 = 221;
                thirdMark.X2 = 100;
                thirdMark.Y2 = 221;
                MainGrid.Children.Add(thirdMark);

                tbm3 = new TextBlock();
                tbm3.Text = innerMaxAvg.ToString();
                tbm3.FontWeight = FontWeights.Bold;
                tbm3.FontSize = 28;
                tbm3.Margin = new Thickness(32, 220, 0, 0);
                MainGrid.Children.Add(tbm3);


                Line fourthMark = new Line();
                fourthMark.Stroke = Brushes.Black;
                fourthMark.X1 = 90;
                fourthMark.Y1 = 319;
                fourthMark.X2 = 100;
                fourthMark.Y2 = 319;
                MainGrid.Children.Add(fourthMark);

                tbm4 = new TextBlock();
                tbm4.FontSize = 28;
                tbm4.Text = innerMaxAvgCal.ToString();
                tbm4.FontWeight = FontWeights.Bold;
                tbm4.Margin = new Thickness(32, 319, 0, 0);
                MainGrid.Children.Add(tbm4);


                Line fifthMark = new Line();
                fifthMark.Stroke = Brushes.Black;
                fifthMark.X1 = 90;
                fifthMark.Y1 = 420;
                fifthMark.X2 = 100;
                fifthMark.Y2 = 420;
                MainGrid.Children.Add(fifthMark);

                tbm5 = new TextBlock();
                tbm5.Text = innerMinValue.ToString();
                tbm5.FontSize = 28;
                tbm5.FontWeight = FontWeights.Bold;
                tbm5.Margin = new Thickness(32, 420, 0, 0);
                MainGrid.Children.Add(tbm5);

                // A value maps to y = (max − value) × 420 / (max − min), so higher temperatures
                // sit higher on screen. The high limit lies within [min, max], so sumOfD is the
                // full range. For example, max 10, min 2 and a high limit of 8 give a proportion
                // of 52.5 and yPoints 105; the line then starts at y 115.
                double d1 = max - secondValue;
                double d2 = min - secondValue;
                double sumOfD = Math.Abs(d1) + Math.Abs(d2);
                double proportion = 420 / sumOfD;
                double yPoints = Math.Abs(d1) * proportion;


                // firstLine runs from the high limit on the left to the low limit on the right.
                // Its properties are reset on every call.
                firstLine.Stroke = Brushes.Blue;
                firstLine.StrokeThickness = 5;
                firstLine.X1 = 100;
                firstLine.Y1 = yPoints + 10;
                firstLine.X2 = 1000;

                firstLine.ToolTip = "(" + firstValue.ToString() + ", " + secondValue.ToString() + ")";
                firstLine.Cursor = Cursors.Hand;

                MainGrid.Children.Add(firstLine);

                // A low limit below every value in innerlimits gets the bottom tick row. Otherwise
                // it is scaled against the innerlimits range instead of the overall range.
                if (firstValue < innerlimits.Min())
                {
                    firstLine.Stroke = Brushes.Blue;
                    firstLine.StrokeThickness = 5;
                    // firstValue is below a member of the list that max came from, so it cannot
                    // equal max, and this picks 420.
                    firstLine.Y2 = (firstValue == max) ? 25 : 420;
                    firstLine.ToolTip = "(" + firstValue.ToString() + ", " + secondValue.ToString() + ")";
                    firstLine.Cursor = Cursors.Hand;
                }
                else
                {
                    // For example, innerlimits spanning 3..10 with a low limit of 5 give d1 5, d2
                    // −2, proportion 60 and yPoints 300, so Y2 is 310. A low limit above
                    // innerlimits.Max() makes sumOfD larger than that range.
                    d1 = innerlimits.Max() - firstValue;
                    d2 = innerlimits.Min() - firstValue;
                    sumOfD = Math.Abs(d1) + Math.Abs(d2);
                    proportion = 420 / sumOfD;
                    yPoints = Math.Abs(d1) * proportion;

                    firstLine.Stroke = Brushes.Blue;
                    firstLine.StrokeThickness = 5;
                    firstLine.Y2 = yPoints + 10;
                    firstLine.ToolTip = "(" + firstValue.ToString() + ", " + secondValue.ToString() + ")";
                    firstLine.Cursor = Cursors.Hand;
                }

                // tb1 carries the same text as the line's tooltip, and its top margin matches the
                // line's left end.
                tb1 = new TextBlock();
                tb1.Text = "(" + firstValue.ToString() + ", " + secondValue.ToString() + ")";
                tb1.FontSize = 25;
                tb1.Margin = new Thickness(100, firstLine.Y1, 0, 0);

                // secondLine starts at the high limit plus its differential and ends at the low
                // limit plus its differential, both on the overall scale with the same +10 offset
                // as firstLine.
                d1 = max - fourthValue;
                d2 = min - fourthValue;
                sumOfD = Math.Abs(d1) + Math.Abs(d2);
                proportion = 420 / sumOfD;
                yPoints = Math.Abs(d1) * proportion;


                secondLine.Stroke = Brushes.Red;
                secondLine.StrokeThickness = 5;
                secondLine.X1 = 100;
                secondLine.Y1 = yPoints + 10;
                secondLine.X2 = 1000;
                secondLine.ToolTip = "(" + thirdValue.ToString() + ", " + fourthValue.ToString() + ")";
                secondLine.Cursor = Cursors.Hand;

                MainGrid.Children.Add(secondLine);

                d1 = max - thirdValue;
                d2 = min - thirdValue;
                sumOfD = Math.Abs(d1) + Math.Abs(d2);
                proportion = 420 / sumOfD;
                yPoints = Math.Abs(d1) * proportion;


                secondLine.Stroke = Brushes.Red;
                secondLine.StrokeThickness = 5;
                secondLine.Y2 = yPoints + 10;
                secondLine.ToolTip = "(" + thirdValue.ToString() + ", " + fourthValue.ToString() + ")";
                secondLine.Cursor = Cursors.Hand;

                tb2 = new TextBlock();
                tb2.Text = "(" + thirdValue.ToString() + ", " + fourthValue.ToString() + ")";
                tb2.FontSize = 25;
                tb2.Margin = new Thickness(100, secondLine.Y1, 0, 0);


                // A high alarm at either end of the range is drawn flat on the top (25) or bottom
                // (420) tick row instead of being scaled.
                if (sixthValue == max || sixthValue == min)
                {
                    thirdLine.Stroke = Brushes.Red;
                    thirdLine.StrokeDashArray = new DoubleCollection() { 4 };
                    thirdLine.StrokeThickness = 5;
                    thirdLine.X1 = 100;
                    thirdLine.Y1 = (sixthValue == max ? 25 : 420);
                    thirdLine.X2 = 1000;
                    thirdLine.Y2 = (sixthValue == max ? 25 : 420);
                    thirdLine.ToolTip = "(" + sixthValue.ToString() + ", " + sixthValue.ToString() + ")";
                    thirdLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(thirdLine);
                }
                else if (sixthValue != max && sixthValue != min)
                {
                    d1 = max - sixthValue;
                    d2 = min - sixthValue;
                    sumOfD = Math.Abs(d1) + Math.Abs(d2);
                    proportion = 420 / sumOfD;
                    yPoints = Math.Abs(d1) * proportion;

                    thirdLine.Stroke = Brushes.Red;
                    thirdLine.StrokeDashArray = new DoubleCollection() { 4 };
                    thirdLine.StrokeThickness = 5;
                    thirdLine.X1 = 100;
                    thirdLine.Y1 = yPoints;
                    thirdLine.X2 = 1000;
                    thirdLine.Y2 = yPoints;
                    // sixthValue is one of the values max was taken from and differs from max
                    // here, so this holds and the dashed line sits 15 below its scaled position.
                    if (sixthValue <= max)
                    {
                        thirdLine.Y1 = yPoints + 15;
                        thirdLine.Y2 = yPoints + 15;
                    }
                    thirdLine.ToolTip = "(" + sixthValue.ToString() + ", " + sixthValue.ToString() + ")";
                    thirdLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(thirdLine);
                }

                // tb3 takes the dashed line's current Y1, so it follows whichever branch above
                // ran.
                tb3 = new TextBlock();
                tb3.Text = "(" + sixthValue.ToString() + ", " + sixthValue.ToString() + ")";
                tb3.FontSize = 25;
                tb3.Margin = new Thickness(100, thirdLine.Y1, 0, 0);

                // This condition is true exactly when fifthValue is at or beyond min or max.
                // Because fifthValue helped set both, that means it equals one of them, and the
                // line is pinned to row 25 or 420.
                if (!(fifthValue != max && fifthValue != min && !(fifthValue >= max) && !(fifthValue <= min)) ||
                     (fifthValue >= max || fifthValue <= min))
                {
                    fourthLine.Stroke = Brushes.Blue;
                    fourthLine.StrokeDashArray = new DoubleCollection() { 4 };
                    fourthLine.StrokeThickness = 5;
                    fourthLine.X1 = 100;
                    fourthLine.Y1 = (fifthValue == max ? 25 : 420);
                    fourthLine.X2 = 1000;
                    fourthLine.Y2 = (fifthValue == max ? 25 : 420);
                    fourthLine.ToolTip = "(" + fifthValue.ToString() + ", " + fifthValue.ToString() + ")";
                    fourthLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(fourthLine);
                }
                else if (fifthValue != max && fifthValue != min)
                {
                    d1 = max - fifthValue;
                    d2 = min - fifthValue;
                    sumOfD = Math.Abs(d1) + Math.Abs(d2);
                    proportion = 420 / sumOfD;
                    yPoints = Math.Abs(d1) * proportion;


                    fourthLine.Stroke = Brushes.Blue;
                    fourthLine.StrokeDashArray = new DoubleCollection() { 4 };
                    fourthLine.StrokeThickness = 5;
                    fourthLine.X1 = 100;
                    fourthLine.Y1 = yPoints;
                    fourthLine.X2 = 1000;
                    fourthLine.Y2 = yPoints;
                    fourthLine.ToolTip = "(" + fifthValue.ToString() + ")";
                    fourthLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(fourthLine);
                }
                else if ((fifthValue <= max && fifthValue >= min) ||
                         (fifthValue >= max && fifthValue <= min))
                {
                    d1 = max - fifthValue;
                    d2 = min - fifthValue;
                    sumOfD = Math.Abs(d1) + Math.Abs(d2);
                    proportion = 420 / sumOfD;
                    yPoints = Math.Abs(d1) * proportion;


                    fourthLine.Stroke = Brushes.Blue;
                    fourthLine.StrokeDashArray = new DoubleCollection() { 4 };
                    fourthLine.StrokeThickness = 5;
                    fourthLine.X1 = 100;
                    fourthLine.Y1 = yPoints + 15;
                    fourthLine.X2 = 1000;
                    fourthLine.Y2 = yPoints + 15;
                    fourthLine.ToolTip = "(" + fifthValue.ToString() + ")";
                    fourthLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(fourthLine);
                }

                // The label shows the value twice even when the tooltip above shows it once.
                tb4 = new TextBlock();
                tb4.Text = "(" + fifthValue.ToString() + ", " + fifthValue.ToString() + ")";
                tb4.FontSize = 25;
                tb4.Margin = new Thickness(100, fourthLine.Y1, 0, 0);

                // A defrost temperature strictly inside the range is scaled. Its line starts at x
                // 99, one pixel left of the others.
                if (seventhValue != max && seventhValue != min)
                {
                    d1 = max - seventhValue;
                    d2 = min - seventhValue;
                    sumOfD = Math.Abs(d1) + Math.Abs(d2);
                    proportion = 420 / sumOfD;
                    yPoints = Math.Abs(d1) * proportion;

                    fifthLine.Stroke = Brushes.Yellow;
                    fifthLine.StrokeThickness = 5;
                    fifthLine.X1 = 99;
                    fifthLine.Y1 = yPoints;
                    fifthLine.Y2 = yPoints;

                    // When the defrost value is above the high alarm, the yellow line moves 18
                    // down so it does not sit on the dashed red line's position.
                    if (seventhValue > sixthValue)
                    {
                        fifthLine.Y1 = yPoints + 18;
                        fifthLine.Y2 = yPoints + 18;
                    }
                    fifthLine.X2 = 1000;

                    fifthLine.ToolTip = "(" + seventhValue.ToString() + ", " + seventhValue.ToString() + ")";
                    fifthLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(fifthLine);
                }
                else if (!(seventhValue != max && seventhValue != min && !(seventhValue <= max) && !(seventhValue >= min)) ||
                         (seventhValue >= max || seventhValue <= min))
                {
                    fifthLine.Stroke = Brushes.Yellow;
                    fifthLine.StrokeThickness = 5;
                    fifthLine.X1 = 99;
                    fifthLine.Y1 = (seventhValue == max ? 25 : 420);
                    fifthLine.X2 = 1000;
                    fifthLine.Y2 = (seventhValue == max ? 25 : 420);
                    fifthLine.ToolTip = "(" + seventhValue.ToString() + ", " + seventhValue.ToString() + ")";
                    fifthLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(fifthLine);
                }
                else if ((seventhValue >= max && seventhValue <= min) ||
                         (seventhValue <= max && seventhValue >= min))
                {
                    d1 = max - seventhValue;
                    d2 = min - seventhValue;
                    sumOfD = Math.Abs(d1) + Math.Abs(d2);
                    proportion = 420 / sumOfD;
                    yPoints = Math.Abs(d1) * proportion;

                    fifthLine.Stroke = Brushes.Yellow;
                    fifthLine.StrokeThickness = 5;
                    fifthLine.X1 = 99;
                    fifthLine.Y1 = yPoints;
                    fifthLine.X2 = 1000;
                    fifthLine.Y2 = yPoints;
                    fifthLine.ToolTip = "(" + seventhValue.ToString() + ", " + seventhValue.ToString() + ")";
                    fifthLine.Cursor = Cursors.Hand;
                    MainGrid.Children.Add(fifthLine);
                }

                // tb5 is positioned from fifthLine.Y1, which was set by whichever branch above
                // ran.
                tb5 = new TextBlock();
                tb5.Text = "(" + seventhValue.ToString() + ", " + seventhValue.ToString() + ")";
                tb5.FontSize = 25;
                tb5.Margin = new Thickness(100, fifthLine.Y1, 0, 0);

            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this control as the sender and the given name. When no
        /// handler is attached, it does nothing.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
