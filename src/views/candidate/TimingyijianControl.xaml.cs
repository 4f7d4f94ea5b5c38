/*
 * Keeps the candidate id, the uuid and the owning CandidateListControl given at construction, with
 * no further logic.
 */
using SYNOLOR.util;
using System.Windows.Controls;

namespace SYNOLOR.views.candidate
{
    /// <summary>
    /// TimingyijianControl.xaml 的交互逻辑
    /// </summary>
    public partial class TimingyijianControl : UserControl
    {
        private string id;
        private string uuid;
        private CandidateListControl candidateListControl;

        public TimingyijianControl(string id, string uuid, CandidateListControl candidateListControl)
        {
            this.InitializeComponent();
            
            this.id = id;
            this.uuid = uuid;
            this.candidateListControl = candidateListControl;
        }
    }
}
