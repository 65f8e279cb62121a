/*
 * Shows a template preview by fetching the sample for a target from the repository and passing it,
 * with the template, to the view given in the constructor.
 */
namespace EvneZo.Templates
{
    public class Previewer : IPreviewer
    {
        private ISampleRepository _sample_repo;
        private IPreviewView _view;

        public void Preview(Target target, Template template)
        {
            _view.ShowPreview(_sample_repo.GetSample(target), template);
        }

        public Previewer(IPreviewView view, ISampleRepository sample_repository)
        {
            _view = view;
            _sample_repo = sample_repository;
        }
    }
}
