/*
 * Supplies WPF pieces for a launcher window. TransitionControl gives its templated child a fixed
 * transform group and replays a transition when the template is applied and whenever its width
 * changes while loaded. SteamInfoViewModel backs a dialog: a caller sets appId, calls
 * FetchSteamInfoAsync and binds SteamInfo, which starts as placeholder text and becomes the public
 * branch's update time or a fallback message. The two converters turn a long byte count into a
 * scaled size string and a string into Collapsed or Visible.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace App
{
	/// <summary>
	/// 左右移动动画枚举
	/// </summary>
	public enum TransitionMode
	{
		/// <summary>
		/// 右向左移动
		/// </summary>
		Right2Left,
		/// <summary>
		/// 左向右移动
		/// </summary>
		Left2Right
	}

	/// <summary>
	/// 带切换动画的内容控件
	/// </summary>
	public sealed partial class TransitionControl : ContentControl
	{
		/// <summary>
		/// Set only in OnApplyTemplate, to the first visual child; stays null when that child is
		/// not a FrameworkElement.
		/// </summary>
		private FrameworkElement? contentElement;

		private static Storyboard? sharedStoryboard;

		private Storyboard? activeStoryboard;

		public TransitionControl()
		{
			// Subscribing to SizeChanged on Loaded and removing it on Unloaded keeps at most one
			// handler attached across repeated load cycles and stops replays while the control is
			// out of the tree.
			Loaded += OnLoaded;
			Unloaded += (s, e) =>
			{
				SizeChanged -= OnSizeChanged;
			};
		}

		/// <summary>
		/// Defaults to Right2Left; each change of the effective value runs ApplyTransitionMode with
		/// the new value, while setting the same value again raises no callback.
		/// </summary>
		public static readonly DependencyProperty TransitionModeProperty = DependencyProperty.Register(ResourceStringTable.GetString(105081342), typeof(TransitionMode), typeof(TransitionControl), new PropertyMetadata(TransitionMode.Right2Left, OnTransitionModeChanged));

		/// <summary>
		/// Defaults to null and has no change callback, so assigning it does not itself replay
		/// anything.
		/// </summary>
		public static readonly DependencyProperty TransitionStoryboardProperty = DependencyProperty.Register(ResourceStringTable.GetString(105081107), typeof(Storyboard), typeof(TransitionControl), new PropertyMetadata(null));

		private static void OnTransitionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((TransitionControl)d).ApplyTransitionMode((TransitionMode)e.NewValue);
		}

		/// <summary>
		/// 动画方向
		/// </summary>
		public TransitionMode TransitionMode
		{
			get => (TransitionMode)GetValue(TransitionModeProperty);
			set => SetValue(TransitionModeProperty, value);
		}

		/// <summary>
		/// 自定义切换动画
		/// </summary>
		public Storyboard TransitionStoryboard
		{
			get => (Storyboard)GetValue(TransitionStoryboardProperty);
			set => SetValue(TransitionStoryboardProperty, value);
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			SizeChanged += OnSizeChanged;
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Height-only changes are ignored; a resize from 800x600 to 800x700 plays nothing,
			// while going from 800 to 900 wide replays the transition.
			if (!e.WidthChanged) return;
			PlayTransition();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// For a ContentControl, child 0 is the template root; if it is not a FrameworkElement,
			// the transform setup is skipped.
			contentElement = VisualTreeHelper.GetChild(this, 0) as FrameworkElement;
			if (contentElement != null)
			{
				// Centring the origin makes the scale, skew and rotate parts act about the middle
				// of the content instead of its top-left corner.
				contentElement.RenderTransformOrigin = new Point(0.5, 0.5);
				// The fixed order Scale, Skew, Rotate, Translate gives each transform a stable
				// index 0 to 3 within the group's Children.
				TransformGroup group = new TransformGroup();
				group.Children.Add(new ScaleTransform());
				group.Children.Add(new SkewTransform());
				group.Children.Add(new RotateTransform());
				group.Children.Add(new TranslateTransform());
				contentElement.RenderTransform = group;
			}
			// Runs on every template application, including the first, so the content enters with
			// the transition as soon as the template exists.
			PlayTransition();
		}

		/// <summary>
		/// Picks the built-in slide for the mode and, once loaded, plays it at once. Right2Left is
		/// the default mode and uses the storyboard shared by all instances.
		/// </summary>
		private void ApplyTransitionMode(TransitionMode mode)
		{
			activeStoryboard = mode == TransitionMode.Right2Left ? (sharedStoryboard ??= CreateSlide(1.0)) : CreateSlide(-1.0);
			if (IsLoaded)
			{
				PlayTransition();
			}
		}

		/// <summary>
		/// Plays TransitionStoryboard when one is set, otherwise the slide of the current mode, on
		/// the templated content.
		/// </summary>
		private void PlayTransition()
		{
			if (contentElement == null)
			{
				return;
			}
			Storyboard storyboard = TransitionStoryboard ?? activeStoryboard ?? (sharedStoryboard ??= CreateSlide(1.0));
			storyboard.Begin(contentElement);
		}

		/// <summary>
		/// The content fades in while sliding 100 units from the right (direction 1) or from the
		/// left (-1) into place, through the TranslateTransform at index 3 of its transform group.
		/// </summary>
		private static Storyboard CreateSlide(double direction)
		{
			Duration duration = new Duration(TimeSpan.FromMilliseconds(300));
			DoubleAnimation slide = new DoubleAnimation(100.0 * direction, 0.0, duration) { EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut } };
			Storyboard.SetTargetProperty(slide, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
			DoubleAnimation fade = new DoubleAnimation(0.0, 1.0, duration);
			Storyboard.SetTargetProperty(fade, new PropertyPath(UIElement.OpacityProperty));
			Storyboard storyboard = new Storyboard();
			storyboard.Children.Add(slide);
			storyboard.Children.Add(fade);
			storyboard.Freeze();
			return storyboard;
		}
	}

	/// <summary>
	/// Steam 信息页面的视图模型
	/// </summary>
	public sealed class SteamInfoViewModel : ViewModelBase, IDialog<bool>
	{
		private Action? closeMethod = null;
		/// <summary>
		/// 关闭页面方法
		/// </summary>
		public Action? CloseAction
		{
			get => this.closeMethod;
			set => this.closeMethod = value;
		}

		/// <summary>
		/// Must be set before FetchSteamInfoAsync runs; it forms both the request path and the key
		/// looked up under data.
		/// </summary>
		internal int appId;

		private string trainerinfo;

		/// <summary>
		/// 辅助器信息 #
		/// </summary>
		public string TrainerInfo
		{
			get => trainerinfo;
			set => trainerinfo = value;
		}

		public RelayCommand CloseCmd
		{
			// Each read builds a new RelayCommand; executing it calls CloseAction if one is
			// assigned and does nothing otherwise.
			get => new RelayCommand(
						(p) =>
						{
							//关闭窗口
							this.closeMethod?.Invoke();
						}, null);
		}


		/// <summary>
		/// Maps only buildid and timeupdated from the public branch node; both stay strings, so
		/// TimeUpdated is parsed to a number afterwards.
		/// </summary>
		public sealed class BuildInfo
		{
			/// <summary>
			/// 最新构建版本
			/// </summary>
			[JsonPropertyName("buildid")]
#nullable disable warnings
			public string BuildId { get; set; }

			/// <summary>
			/// 更新时间
			/// </summary>
			[JsonPropertyName("timeupdated")]
			public string TimeUpdated { get; set; }
		}

		/// <summary>
		/// 获取steamAPi返回数据并将<see cref="BuildInfo.TimeUpdated"/>属性解析为时间
		/// </summary>
		internal async void FetchSteamInfoAsync()
		{
			OnPropertyChanged(ResourceStringTable.GetString(105002440));
			string url = $"https://api.steamcmd.net/v1/info/{appId}";
			try
			{
				var response = await UserSession.Client.GetAsync(url);
				var responseString = await response.Content.ReadAsStringAsync();

				// A missing key makes a JsonNode indexer return null and the next indexer throw,
				// so a changed response shape ends in the catch just like a request or parse
				// error.
				var jsonObject = JsonNode.Parse(responseString) ?? throw new ArgumentNullException(ResourceStringTable.GetString(105002246));
				JsonNode? versionNode = jsonObject["data"][appId.ToString()]["depots"]["branches"]["public"] ?? throw new ArgumentNullException(ResourceStringTable.GetString(105002299));
				BuildInfo timestamp = JsonSerializer.Deserialize<BuildInfo>(versionNode.ToJsonString()) ?? throw new ArgumentNullException(ResourceStringTable.GetString(105002314));
				// timeupdated is Unix seconds; with offset zero, DateTime is the UTC clock time,
				// which is then formatted with the current culture.
				DateTimeOffset versionTime = DateTimeOffset.FromUnixTimeSeconds(long.Parse(timestamp.TimeUpdated));
				SteamInfo = versionTime.DateTime.ToString();
			}
			catch (Exception)
			{
				// Any failure, including a null or non-numeric TimeUpdated reaching long.Parse,
				// replaces the text with this fallback instead of propagating.
				SteamInfo = ResourceStringTable.GetString(105002331);
			}
		}

		/// <summary>
		/// Placeholder text shown until a fetch finishes.
		/// </summary>
		private string steamInfo = ResourceStringTable.GetString(105002347);

		/// <summary>
		/// steam更新时间信息
		/// </summary>
		public string SteamInfo
		{
			get => steamInfo;
			set
			{
				// Only a differing value is stored and followed by the yjn call.
				if (value != steamInfo)
				{
					steamInfo = value;
					OnPropertyChanged(ResourceStringTable.GetString(105002361));
				}
			}
		}

		/// <summary>
		/// Reachable only through the explicit IDialog&lt;bool&gt; implementation; starts
		/// false.
		/// </summary>
		private bool _Result = false;

		/// <summary>
		/// 关闭页面参数
		/// </summary>
		bool IDialog<bool>.Result
		{
			get => _Result;
			set => _Result = value;
		}
	}

	/// <summary>
	/// 文件大小转换器
	/// </summary>
	public sealed class FileSizeConverter : IValueConverter
	{
		/// <summary>
		/// 将字节数转换为带单位的字符串
		/// </summary>
		/// <param name="value">传入 value </param>
		/// <param name="targetType">任何 Type</param>
		/// <param name="parameter">任何 object</param>
		/// <param name="culture">任何 CultureInfo</param>
		/// <returns>解析后的string</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null and negative counts return the same text.
			if (value == null) return ResourceStringTable.GetString(105058917);

			if (value is long code)
			{
				if (code < 0) return ResourceStringTable.GetString(105058917);

				// Each tier divides by its power of 1024 and prints two decimals; 1536 is below
				// 1048576, so 1536 / 1024d gives 1.50 with the second suffix.
				if (code < 1024) { return $"{code}{ResourceStringTable.GetString(105058936)}"; }

				else if (code < 1048576) { return $"{code / 1024d:F2}{ResourceStringTable.GetString(105057676)}"; }

				else if (code < 1073741824) { return $"{code / 1048576d:F2}{ResourceStringTable.GetString(105057690)}"; }

				else if (code < 1099511627776) { return $"{code / 1073741824d:F2}{ResourceStringTable.GetString(105057696)}"; }

				else if (code < 1125899906842624) { return $"{code / 1099511627776d:F2}{ResourceStringTable.GetString(105057710)}"; }

				else if (code < 1152921504606847000) { return $"{code / 1125899906842624d:F2}{ResourceStringTable.GetString(105057716)}"; }

				else { return ResourceStringTable.GetString(105057730); }
			}

			// Only a boxed long is matched; any other type, such as a boxed int, falls through to
			// this text.
			return ResourceStringTable.GetString(105038943);
		}

		/// <summary>
		/// 不支持
		/// </summary>
		/// <exception cref="NotSupportedException">无</exception>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
	}

	/// <summary>
	/// 空字符串到<see cref="Visibility"/>转换器
	/// </summary>
	public sealed class EmptyToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// 字符串为空时隐藏,否则显示
		/// </summary>
		/// <param name="value">传入结果</param>
		/// <param name="targetType">参数</param>
		/// <param name="parameter">不用</param>
		/// <param name="culture">不用</param>
		/// <returns>转换后的代码</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => (string.IsNullOrEmpty((string)value) ? Visibility.Collapsed : Visibility.Visible);

		/// <summary>
		/// 返回模式,隐藏时为 true
		/// </summary>
		/// <param name="value">传入结果</param>
		/// <param name="targetType">参数</param>
		/// <param name="parameter">不用</param>
		/// <param name="culture">不用</param>
		/// <returns>转换后的代码</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => (value != null && (Visibility)value == Visibility.Collapsed);
	}
}
