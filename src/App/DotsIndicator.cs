/*
 * Draws a row of dots that slide across the control one after another in a loop. RebuildDots
 * clears the panel and adds one ellipse per dot. Each ellipse is offset to the left according to
 * its index, and its Margin is animated through four keyframes: it eases out to a point, drifts at
 * a steady pace, then speeds up off the right edge. The storyboard repeats forever, and it is
 * paused straight after starting when IsRunning is false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace App
{
    /// <summary>
    /// 等待点动画效果
    /// </summary>
    public sealed class DotsIndicator : AnimatedControlBase
    {
        protected sealed override void RebuildDots()
        {
            // With fewer than one dot the method returns before clearing, so the dots and
            // storyboard already present are left as they are.
            if (DotCount < 1)
                return;
            StackPanel.Children.Clear();
            //计算面板中心坐标
            double panelwidth = DotDiameter * DotCount + DotInterval * (DotCount - 1) + 80;
            double x = (ActualWidth - 80) / 2;
            double cy = panelwidth / 2;

            double cx;
            cx = x;
            storyboard = new Storyboard() { RepeatBehavior = RepeatBehavior.Forever };
            ThicknessAnimationUsingKeyFrames ta;
            Ellipse dot;
            //开始循环
            for (int i = 0; i < DotCount; i++)
            {
                dot = GetEllipse(i, DotInterval, DotDiameter);
                ta = new ThicknessAnimationUsingKeyFrames();
                // Each dot starts DotDelayTime milliseconds times its index later than the first
                // dot, which spaces the dots out in time.
                ta.BeginTime = TimeSpan.FromMilliseconds(DotDelayTime * i);
                ta.KeyFrames.Add(new LinearThicknessKeyFrame()
                {
                    Value = new Thickness(dot.Margin.Left, 0, 0, 0),
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.Zero)
                });
                // At 0.2×DotSpeed seconds the dot has slowed to rest at cx past its starting
                // offset. It then moves linearly by cy more until 0.8×DotSpeed, and finally speeds
                // up to ActualWidth+cy by DotSpeed.
                ta.KeyFrames.Add(new EasingThicknessKeyFrame()
                {
                    Value = new Thickness(cx + dot.Margin.Left, 0, 0, 0),
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(DotSpeed * 0.4 / 2)),
                    EasingFunction = new PowerEase() { EasingMode = EasingMode.EaseOut }
                });
                ta.KeyFrames.Add(new LinearThicknessKeyFrame()
                {
                    Value = new Thickness(cx + cy + dot.Margin.Left, 0, 0, 0),
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(DotSpeed * 1.6 / 2)),
                });
                ta.KeyFrames.Add(new EasingThicknessKeyFrame()
                {
                    Value = new Thickness(ActualWidth + dot.Margin.Left + cy, 0, 0, 0),
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(DotSpeed)),
                    EasingFunction = new PowerEase() { EasingMode = EasingMode.EaseIn }
                });
                //动画执行的对象
                Storyboard.SetTarget(ta, dot);
                Storyboard.SetTargetProperty(ta, new PropertyPath(FrameworkElement.MarginProperty));
                storyboard.Children.Add(ta);

                StackPanel.Children.Add(dot);

            }
            //启动动画
            storyboard.Begin();
            //暂停动画
            if (!IsRunning)
            {
                // Begin followed by Pause leaves the storyboard built but frozen at its first
                // frame until it is resumed.
                storyboard.Pause();
            }

        }

        private Ellipse GetEllipse(int index, double interval, double dotDiameter)
        {
            Ellipse ellipse = base.GetEllipse(index);

            ellipse.HorizontalAlignment = HorizontalAlignment.Left;
            ellipse.VerticalAlignment = VerticalAlignment.Top;
            // The dot with index 2, diameter 10 and interval 5 starts at −30, so dots with higher
            // indexes sit further left and trail the first dot.
            ellipse.Margin = new Thickness(-(dotDiameter + interval) * index, 0, 0, 0);

            return ellipse;
        }

    }
}
