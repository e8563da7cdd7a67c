using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace MWLS_PC
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        public delegate void OnOffChangerHandler(Boolean value);
        /// <summary>
        /// Raised with the switch state read back from the button text after a change; the handler
        /// receives true for ON.
        /// </summary>
        public event OnOffChangerHandler OnOffChanged;
        /// <summary>
        /// Calls the subscribers when there are any; with none, the change is shown but not
        /// reported.
        /// </summary>
        protected virtual void OnOffValueChange(Boolean value)
        {
            if (OnOffChanged != null) OnOffChanged(value);
        }
        public delegate void ValueChangerHandler(int value);
        /// <summary>
        /// Raised with the new value by setslidervalue and by dragging, after OnValueChanged has
        /// set the opacity.
        /// </summary>
        public event ValueChangerHandler ValueChanged;
        /// <summary>
        /// Before raising ValueChanged, sets the track and thumb opacity for the new value, but
        /// only while the switch is ON: zero or above gives full opacity, and a negative value
        /// gives the dim onbutzero level. While OFF, the dimming set by showonoff is left alone.
        /// </summary>
        protected virtual void OnValueChanged(int value)
        {
            if (value > -1)
            {
                if (MyOnOff == true)
                {
                    LevelBackground.Opacity = 1;
                    MySlider.Opacity = 1;
                }
            }
            else
            {
                if (MyOnOff == true)
                {
                    LevelBackground.Opacity = onbutzero;
                    MySlider.Opacity = onbutzero;
                }
            }
            if (ValueChanged != null) ValueChanged(value);
        }

        /// <summary>
        /// Current value. It is public and writable, but setting it directly does not move the
        /// thumb, update the label or raise ValueChanged; MyValue and MyValueNoChange do the
        /// positioning.
        /// </summary>
        public int SliderPercentage;

        /// <summary>
        /// Thumb's Canvas position when a drag starts; MySlider_MouseMove uses its Y to keep the
        /// grab point under the pointer.
        /// </summary>
        Point lastLoc;

        /// <summary>
        /// Upper limit for every input path, 100 by default. The thumb scale stays 0 to 100, so a
        /// lower limit stops the thumb part way up the track.
        /// </summary>
        int maxout = 100;

        /// <summary>
        /// True between a left press on the thumb and the release.
        /// </summary>
        bool drag = false;

        /// <summary>
        /// Pointer position on the canvas when the drag started.
        /// </summary>
        Point startPt;

        /// <summary>
        /// Last Canvas.Top given to the thumb, shared by the value setter and the drag handler.
        /// </summary>
        double CanvasTop;

        /// <summary>
        /// Opacity used for the track and thumb when the switch is OFF or the value is negative.
        /// </summary>
        const double onbutzero = 0.2;
        /// <summary>
        /// Whether the switch button is wanted; it is shown only if the module is present as well.
        /// </summary>
        Boolean enabledonoff = false;

        /// <summary>
        /// Setting this re-checks the button's visibility right away.
        /// </summary>
        public Boolean EnableOnOff
        {
            get
            {
                return enabledonoff;
            }
            set
            {
                enabledonoff = value;
                enableonoff();
            }
        }

        /// <summary>
        /// Shows the switch button only when both flags are true. Hidden, not Collapsed, keeps its
        /// layout space, so the other parts don't move when it disappears.
        /// </summary>
        private void enableonoff()
        {
            if (enabledonoff == true && modulefound == true)
            {
                ButtonOnOff.Visibility = Visibility.Visible;
            }
            else
            {
                ButtonOnOff.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Starts true, so the control is usable until ModulePresent is set.
        /// </summary>
        Boolean modulefound = true;

        /// <summary>
        /// False disables the whole control, hides the buttons, label and thumb, and gives the
        /// switch its off look; true shows them again and restores the look from the kept ON or OFF
        /// text. Because IsEnabled goes false, the MyOnOff setters do nothing until the module is
        /// present again.
        /// </summary>
        public Boolean ModulePresent
        {
            get
            {
                return modulefound;
            }
            set
            {
                modulefound = value;
                this.IsEnabled = value;
                enableonoff();
                if (value == false)
                {
                    ButtonUp.Visibility = Visibility.Hidden;
                    ButtonDown.Visibility = Visibility.Hidden;
                    SliderValue.Visibility = Visibility.Hidden;
                    MySlider.Visibility = Visibility.Hidden;
                    // The off look is shown, but the button keeps its text so that the switch
                    // state comes back when the module does.
                    object onofftext = ButtonOnOff.Content;
                    showonoff(false);
                    ButtonOnOff.Content = onofftext;
                    // showonoff(false) already set a highlight fill; it is replaced here with a
                    // single-colour brush and faded to 0.3 opacity to mark the missing module. The
                    // other branch puts the opacity back to 1.0.
                    LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                    newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                    newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);
                    newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 0.0));
                    newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 1.0));
                    Highlighter.Fill = newLinearGradientBrush;
                    Highlighter.Opacity = 0.3;
                }
                else
                {
                    ButtonUp.Visibility = Visibility.Visible;
                    ButtonDown.Visibility = Visibility.Visible;
                    SliderValue.Visibility = Visibility.Visible;
                    MySlider.Visibility = Visibility.Visible;
                    // Re-applies the look of the kept switch state without raising OnOffChanged;
                    // the ON look also depends on SliderPercentage being zero or above.
                    showonoff(ButtonOnOff.Content.ToString() == "ON");
                    Highlighter.Opacity = 1.0;
                }
            }
        }

        /// <summary>
        /// Step used by the up and down buttons; the mouse wheel and arrow keys step by 1.
        /// </summary>
        int nudge = 1;

        public int SetNudge
        {
            get
            {
                return nudge;
            }
            set
            {
                // Values outside 1 to 100 are ignored without notice, so the old step stays.
                if (value > 0 && value < 101)
                {
                    nudge = value;
                }
            }
        }

        public int SetMax
        {
            get
            {
                return maxout;
            }
            set
            {

                // Stored without a range check. If the current value is above it, the value drops
                // to the new maximum and ValueChanged is raised; example: value 80 with SetMax =
                // 50 moves the thumb to 50% and reports 50. A higher maximum leaves the value in
                // place.
                maxout = value;
                if (maxout < SliderPercentage)
                {
                    setslidervalue(value);
                }
            }
        }

        /// <summary>
        /// Stores the value, places the thumb and writes the label with a "%" suffix, which the key
        /// and focus handlers read as committed. It makes no range check and raises no event.
        /// </summary>
        void setslidervaluenochange(int value)
        {
            SliderPercentage = value;

            // movey1 is the travel per percent. Example: a track 300 high and a thumb 75 high give
            // 2.25; value 40 gives top (100 - 40) * 2.25 = 135, value 100 gives 0 at the top and
            // value 0 gives 225 at the bottom.
            double movey1 = (LevelBackground.Height - MySlider.Height) / 100;
            double tempvalue = 100 - value;
            CanvasTop = tempvalue * movey1;

            MySlider.SetValue(Canvas.TopProperty, CanvasTop);
            SliderValue.Content = value.ToString() + "%";
        }

        /// <summary>
        /// Same as setslidervaluenochange, then sets the opacity and reports the value through
        /// OnValueChanged.
        /// </summary>
        void setslidervalue(int value)
        {
            setslidervaluenochange(value);
            OnValueChanged(value);
        }

        /// <summary>
        /// Passes a tab index on to the value label; the getter always returns 0, not the stored
        /// index.
        /// </summary>
        public int TabbingIndex
        {
            get
            {
                return 0;
            }
            set
            {
                SliderValue.TabIndex = value;
            }
        }

        /// <summary>
        /// Setting moves the thumb and raises ValueChanged, even when the value is unchanged.
        /// </summary>
        public int MyValue
        {
            get
            {
                return SliderPercentage;
            }
            set
            {
                setslidervalue(value);
            }
        }

        /// <summary>
        /// Setting moves the thumb and label but raises no event and leaves the opacity as it is.
        /// </summary>
        public int MyValueNoChange
        {
            get
            {
                return SliderPercentage;
            }
            set
            {
                setslidervaluenochange(value);
            }
        }

        /// <summary>
        /// Reads the switch from the button text. The setter does nothing on a disabled control;
        /// otherwise it applies the look without raising OnOffChanged and moves keyboard focus to
        /// the value label.
        /// </summary>
        public Boolean MyOnOffNoChange
        {
            get
            {
                if (ButtonOnOff.Content.ToString() == "ON")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (IsEnabled == false)
                {
                    return;
                }
                showonoff(value);
                Keyboard.Focus(SliderValue);
            }
        }

        /// <summary>
        /// Like MyOnOffNoChange, but the setter also raises OnOffChanged with the state read back
        /// from the button, even if the switch was already in that state.
        /// </summary>
        public Boolean MyOnOff
        {
            get
            {
                if (ButtonOnOff.Content.ToString() == "ON")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (IsEnabled == false)
                {
                    return;
                }
                showonoff(value);
                OnOffValueChange(ButtonOnOff.Content.ToString() == "ON");
                Keyboard.Focus(SliderValue);
            }
        }

        /// <summary>
        /// Applies the ON or OFF look: button text, button background, track and thumb opacity, and
        /// the highlight fill. It raises no event, so callers decide whether to report.
        /// </summary>
        private void showonoff(Boolean value)
        {
            if (value == false)
            {
                drawlinesOffSet();
                ButtonOnOff.Content = "OFF";
                LevelBackground.Opacity = onbutzero;
                MySlider.Opacity = onbutzero;
                ButtonOnOff.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 160, 160, 160));

                LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 0.0));
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 0.0));
                Highlighter.Fill = newLinearGradientBrush;
            }
            else
            {
                // ON with a negative value still stays dim, matching OnValueChanged.
                if (SliderPercentage > -1)
                {
                    LevelBackground.Opacity = 1;
                    MySlider.Opacity = 1;
                }
                else
                {
                    LevelBackground.Opacity = onbutzero;
                    MySlider.Opacity = onbutzero;
                }
                ButtonOnOff.Content = "ON";
                ButtonOnOff.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 241, 241, 241));
                drawlinesOnSets();
                LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 173, 216, 230), 0.0));
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 47, 116, 226), 1.0));
                Highlighter.Fill = newLinearGradientBrush;
            }
        }

        private void drawlinesOnSets()
        {
        }

        private void drawlinesOffSet()
        {
        }

        /// <summary>
        /// Width in whole units, rounded by Convert.ToInt32.
        /// </summary>
        public int SliderWidth
        {
            get
            {
                return Convert.ToInt32(Width);
            }

            set
            {
                // Inner parts get fixed insets from the new width. Example: 100 gives grid 98,
                // highlight 88, track 58 and thumb 52. Below 48 the thumb width would be negative,
                // which WPF rejects with an exception.
                Width = value;
                myGrid.Width = value - 2;
                Highlighter.Width = value - 12;
                LevelBackground.Width = value - 42;
                MySlider.Width = value - 48;
                drawlinesOffSet();
            }
        }

        /// <summary>
        /// Setting shows the text as a tooltip on the thumb and the track, sharing one ToolTip
        /// object; the getter always returns an empty string.
        /// </summary>
        public string MyColourName
        {
            get
            {
                return "";
            }
            set
            {
                ToolTip tt = new ToolTip();
                tt.Content = value;
                MySlider.ToolTip = tt;
                LevelBackground.ToolTip = tt;
            }
        }

        /// <summary>
        /// Setting fills the track with a vertical gradient from the colour at the top to black at
        /// the bottom. The getter always returns Red, whatever was set.
        /// </summary>
        public System.Windows.Media.Color MyColour
        {
            get
            {
                return System.Windows.Media.Colors.Red;
            }
            set
            {
                LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);

                newLinearGradientBrush.GradientStops.Add(new GradientStop(value, 0.0));
                newLinearGradientBrush.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Black, 1.0));
                LevelBackground.Fill = newLinearGradientBrush;
            }
        }

        /// <summary>
        /// The hidden copy of the track still takes part in layout, so its ActualHeight is still
        /// computed; the size and move handlers copy it into the track height. The thumb is then
        /// placed for the starting value 0 without raising ValueChanged.
        /// </summary>
        public UserControl1()
        {
            InitializeComponent();
            LevelBackground_Copy.Visibility = Visibility.Hidden;
            setslidervaluenochange(SliderPercentage);
        }

        /// <summary>
        /// Only a left press starts a drag. Capturing the mouse keeps move and up events coming to
        /// the pressed element while the pointer is outside it. The constructor already set
        /// Canvas.Top, so GetTop returns a number here.
        /// </summary>
        private void MySlider_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {

                drag = true;
                this.Cursor = Cursors.Hand;

                startPt = e.GetPosition(canvas);

                lastLoc = new Point(Canvas.GetLeft(MySlider), Canvas.GetTop(MySlider));
                Mouse.Capture(sender as UIElement);

            }
        }

        /// <summary>
        /// Ends the drag and gives back the capture; focus goes to the value label so keys and
        /// typing reach it.
        /// </summary>
        private void MySlider_MouseUp(object sender, MouseButtonEventArgs e)
        {
            drag = false;
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            Mouse.Capture(null);
            Keyboard.Focus(SliderValue);
        }

        /// <summary>
        /// Steps up by nudge and stops at maxout. Example: value 97, nudge 5 and maximum 100 give
        /// 102, capped to 100. At or above the maximum nothing changes and no event is raised.
        /// </summary>
        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            int temp = SliderPercentage;
            if (temp < maxout)
            {
                temp = temp + nudge;
                if (temp > maxout)
                {
                    temp = maxout;
                }
                setslidervalue(temp);
            }
            Keyboard.Focus(SliderValue);
        }

        /// <summary>
        /// Steps down by nudge and stops at 0. Example: value 3 and nudge 5 give -2, raised to 0.
        /// At 0 or below nothing changes.
        /// </summary>
        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            int temp = SliderPercentage;
            if (temp > 0)
            {
                temp = temp - nudge;
                if (temp < 0)
                {
                    temp = 0;
                }
                setslidervalue(temp);
            }
            Keyboard.Focus(SliderValue);
        }

        /// <summary>
        /// Commits digits typed into the label when it loses focus. Text ending in "%" is already
        /// committed and is left alone; other text is parsed, capped at maxout and set with
        /// ValueChanged. Example: typed "150" with maximum 100 commits 100. Empty text commits 0.
        /// </summary>
        private void SliderValue_LostFocus(object sender, RoutedEventArgs e)
        {
            int temp = SliderPercentage;
            string checkval = SliderValue.Content.ToString();
            if (checkval == "")
            {
                checkval = "0";
                temp = 0;
            }
            if (checkval.Substring(checkval.Length - 1, 1) != "%")
            {
                temp = Convert.ToInt32(checkval);
                if (temp > maxout)
                {
                    temp = maxout;
                }
                setslidervalue(temp);
            }
        }

        /// <summary>
        /// Each wheel event moves the value by 1 in the direction of Delta, whatever the size of
        /// Delta or nudge, within 0 and maxout. Handled is set so the event goes no further up the
        /// element tree.
        /// </summary>
        private void SliderValue_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                int temp = SliderPercentage;
                if (temp < maxout)
                {
                    temp = temp + 1;
                    setslidervalue(temp);
                }
            }
            if (e.Delta < 0)
            {
                int temp = SliderPercentage;
                if (temp > 0)
                {
                    temp = temp - 1;
                    setslidervalue(temp);
                }
            }
            Keyboard.Focus(SliderValue);
            e.Handled = true;
        }

        /// <summary>
        /// Handles keys for the value label: Up and Down step by 1 within 0 and maxout, digits
        /// build an uncommitted entry, Backspace removes its last digit and Enter commits it.
        /// </summary>
        private void SliderValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            int keyval = (int)e.Key;
            // Maps the number pad digits onto the digit keys, so both give the same digit.
            // Example: NumPad0 becomes D0.
            if (keyval >= (int)Key.NumPad0 && keyval <= (int)Key.NumPad9)
            {
                keyval = keyval - (int)Key.NumPad0 + (int)Key.D0;
            }
            KeyConverter kk = new KeyConverter();
            string val = kk.ConvertToString(e.Key)[0].ToString();
            if (e.Key == Key.Down)
            {
                int temp = SliderPercentage;
                if (temp > 0)
                {
                    temp = temp - 1;
                    setslidervalue(temp);
                }
                e.Handled = true;
            }

            if (e.Key == Key.Up)
            {
                int temp = SliderPercentage;
                if (temp < maxout)
                {
                    temp = temp + 1;
                    setslidervalue(temp);
                }
                e.Handled = true;
            }
            // The key value is turned into a digit character. Example: D0 gives '0'. A "%" suffix
            // means the shown value is committed, so the first digit replaces it. Later digits
            // append up to three characters.
            if (keyval >= (int)Key.D0 && keyval <= (int)Key.D9)
            {
                char test = (char)(keyval - (int)Key.D0 + '0');
                string tempstring = SliderValue.Content.ToString();
                // Example: label "40%" and key 7 give "7"; then 5 gives "75". At three characters
                // further digits are dropped; the cap at maxout is applied only on commit.
                if (tempstring == "" || tempstring.Substring(tempstring.Length - 1, 1) == "%")
                {
                    SliderValue.Content = test;
                }
                else
                {
                    if (tempstring.Length < 3)
                    {
                        SliderValue.Content = SliderValue.Content + test.ToString();
                    }
                }
                e.Handled = true;
            }
            // Only uncommitted text is trimmed: "75" becomes "7" and "7" becomes empty, while
            // "40%" is kept. Empty text is read as "0" and so stays empty. This key is not marked
            // handled.
            if (e.Key == Key.Back)
            {
                string tempstring = SliderValue.Content.ToString();
                if (tempstring == "")
                {
                    tempstring = "0";
                }
                if (tempstring.Substring(tempstring.Length - 1, 1) != "%" && tempstring.Length > 0)
                {
                    tempstring = tempstring.Substring(0, tempstring.Length - 1);
                    SliderValue.Content = tempstring;
                }
            }
            // Commits like SliderValue_LostFocus: empty text commits 0, digits are capped at
            // maxout and set with ValueChanged, and committed "%" text is left as it is. Enter is
            // always marked handled.
            if (e.Key == Key.Enter)
            {
                string tempstring = SliderValue.Content.ToString();
                if (tempstring == "")
                {
                    tempstring = "0";
                }
                if (tempstring.Substring(tempstring.Length - 1, 1) != "%")
                {
                    int temp = Convert.ToInt32(tempstring);
                    if (temp > maxout)
                    {
                        temp = maxout;
                    }
                    setslidervalue(temp);
                }
                e.Handled = true;
            }
        }

        private void SliderValue_GotFocus(object sender, RoutedEventArgs e)
        {
        }



        private void Highlighter_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hovering over the highlight moves keyboard focus to the value label, so arrow keys and
        /// typing reach it without a click.
        /// </summary>
        private void Highlighter_MouseEnter(object sender, MouseEventArgs e)
        {
            Keyboard.Focus(SliderValue);
        }

        /// <summary>
        /// A right click toggles the switch, but only when EnableOnOff and ModulePresent are both
        /// true. It repeats showonoff's work and then raises OnOffChanged.
        /// </summary>
        private void myGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.RightButton == MouseButtonState.Pressed && enabledonoff == true && modulefound == true)
            {
                if (ButtonOnOff.Content.ToString() == "ON")
                {
                    drawlinesOffSet();
                    ButtonOnOff.Content = "OFF";
                    LevelBackground.Opacity = onbutzero;
                    MySlider.Opacity = onbutzero;
                    ButtonOnOff.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 160, 160, 160));
                    LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                    newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                    newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);
                    newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 0.0));
                    newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 1.0));
                    Highlighter.Fill = newLinearGradientBrush;

                }
                else
                {
                    // The text is set to ON first, so the MyOnOff checks below read true and only
                    // the sign of SliderPercentage picks full or dim opacity.
                    ButtonOnOff.Content = "ON";
                    if (SliderPercentage > -1)
                    {
                        if (MyOnOff == true)
                        {
                            LevelBackground.Opacity = 1;
                            MySlider.Opacity = 1;
                        }
                    }
                    else
                    {
                        if (MyOnOff == true)
                        {
                            LevelBackground.Opacity = onbutzero;
                            MySlider.Opacity = onbutzero;
                        }
                    }
                    ButtonOnOff.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 241, 241, 241));
                    LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                    drawlinesOnSets();
                    newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                    newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);
                    newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 173, 216, 230), 0.0));
                    newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 47, 116, 226), 1.0));
                    Highlighter.Fill = newLinearGradientBrush;
                }
                OnOffValueChange(ButtonOnOff.Content.ToString() == "ON");
            }
        }

        /// <summary>
        /// Same toggle as the right click, also raising OnOffChanged, then moves focus to the value
        /// label. It checks neither flag; the button is hidden when they are not both true.
        /// </summary>
        private void ButtonOnOff_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonOnOff.Content.ToString() == "ON")
            {
                drawlinesOffSet();
                ButtonOnOff.Content = "OFF";
                LevelBackground.Opacity = onbutzero;
                MySlider.Opacity = onbutzero;
                drawlinesOffSet();
                ButtonOnOff.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 160, 160, 160));
                LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 0.0));
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 27, 74, 144), 1.0));
                Highlighter.Fill = newLinearGradientBrush;

            }
            else
            {
                // As in myGrid_MouseDown, ON is written first, so the opacity depends only on
                // whether SliderPercentage is negative.
                ButtonOnOff.Content = "ON";
                if (SliderPercentage > -1)
                {
                    if (MyOnOff == true)
                    {
                        LevelBackground.Opacity = 1;
                        MySlider.Opacity = 1;
                    }
                }
                else
                {
                    if (MyOnOff == true)
                    {
                        LevelBackground.Opacity = onbutzero;
                        MySlider.Opacity = onbutzero;
                    }
                }
                drawlinesOnSets();
                ButtonOnOff.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 241, 241, 241));
                LinearGradientBrush newLinearGradientBrush = new LinearGradientBrush();
                newLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                newLinearGradientBrush.EndPoint = new Point(0.5, 1.0);
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 173, 216, 230), 0.0));
                newLinearGradientBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 47, 116, 226), 1.0));
                Highlighter.Fill = newLinearGradientBrush;
            }
            OnOffValueChange(ButtonOnOff.Content.ToString() == "ON");
            Keyboard.Focus(SliderValue);
        }

        /// <summary>
        /// Keeps the track as high as its hidden copy and sizes the thumb to a quarter of it, held
        /// between 55 and 75. Example: track 400 gives 100, capped at 75; 160 gives 40, raised to
        /// 55; 260 gives 65. The thumb is then re-placed for the unchanged value without raising
        /// ValueChanged.
        /// </summary>
        private void LevelBackground_Copy_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            LevelBackground.Height = LevelBackground_Copy.ActualHeight;
            MySlider.Height = LevelBackground.Height / 4;

            if (MySlider.Height < 55)
            {
                MySlider.Height = 55;
            }
            if (MySlider.Height > 75)
            {
                MySlider.Height = 75;
            }
            setslidervaluenochange(SliderPercentage);
        }

        /// <summary>
        /// While dragging, moves the thumb with the pointer and turns its offset back into a
        /// percentage.
        /// </summary>
        private void MySlider_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (drag)
                {
                    // The track height is taken again from the hidden copy before the offset is
                    // measured against it.
                    LevelBackground.Height = LevelBackground_Copy.ActualHeight;

                    // y works out to the current pointer Y. Diff.Y is how far below the thumb top
                    // the press was, so subtracting it keeps the grabbed point under the pointer.
                    double y = startPt.Y + (e.GetPosition(canvas).Y - startPt.Y);
                    Point Diff = new Point(startPt.X - lastLoc.X, startPt.Y - lastLoc.Y);
                    CanvasTop = y - Diff.Y;

                    // Keeps the thumb top between 0 and the track height minus the thumb height.
                    if (CanvasTop < 0)
                    {
                        CanvasTop = 0;
                    }
                    if (CanvasTop > LevelBackground.Height - MySlider.Height)
                    {
                        CanvasTop = LevelBackground.Height - MySlider.Height;
                    }
                    MySlider.SetValue(Canvas.TopProperty, CanvasTop);
                    double tempvalue = CanvasTop;
                    double totalspace = LevelBackground.Height - MySlider.Height;
                    // The inverse of setslidervaluenochange, truncated. Example: travel 225 and
                    // top 100 give 44.4, cut to 44, so the value is 56; top 0 gives 100 and top
                    // 225 gives 0.
                    tempvalue = tempvalue / totalspace * 100;
                    tempvalue = 100 - (int)tempvalue;
                    // Above the maximum, the value is capped and the thumb snapped back to the
                    // maximum's position, so it can't be dragged past it.
                    if (tempvalue > maxout)
                    {
                        tempvalue = maxout;
                        double movey1 = (LevelBackground.Height - MySlider.Height) / 100;
                        double tempvalue2 = 100 - tempvalue;
                        CanvasTop = tempvalue2 * movey1;
                        MySlider.SetValue(Canvas.TopProperty, CanvasTop);
                    }
                    SliderPercentage = Convert.ToInt32(tempvalue);
                    SliderValue.Content = tempvalue.ToString() + "%";
                    // Raised on every move, even if the value is the same as before.
                    OnValueChanged(SliderPercentage);
                }
            }
            catch (Exception ex)
            {
                // Any exception during the drag is shown in a message box instead of reaching the
                // caller.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
